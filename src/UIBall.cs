/*
 * Shows a BallItem's sprite in a UI image and can dim it to half brightness. On Hide it shrinks
 * the image to half size over START_GAME_DURATION while the shadow fades in half that time, and it
 * calls back when the shrink ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBall : MonoBehaviour
{
    public Image ballImage;
    public Image ballShadow;

    BallItem _item;

	public void SetUp(BallItem item) {
        // A null item hides this slot instead of showing an empty image.
        if (item == null)
        {
            gameObject.SetActive(false);
            return;
        }

        _item = item;

        SetBallImage();
    }

    void SetBallImage() {
        ballImage.sprite = _item.ball;
    }

    public void Hide(System.Action callback=null) {
        ballImage.transform
            .DOScale(new Vector2(0.5f, 0.5f), Constant.START_GAME_DURATION)
            .OnComplete(()=> {
            if (callback != null) {
                callback();
            }});

        if (ballShadow) {
            ballShadow.DOFade(0f, Constant.START_GAME_DURATION/2);
        }
    }

    public void SetDim(bool flag) {
        ballImage.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1f) : new Color(1f, 1f, 1f , 1f);
    }
}
