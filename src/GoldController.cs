/*
 * Shows a collectible coin: Appear and the two exit animations drive a CanvasGroup through DOTween
 * tweens, and a 2D trigger reports contact with a BallController to the callback given in Init.
 * FadeOut and Disappear both destroy the object when their tween ends, and contact before Init
 * reports nothing.
 */
using UnityEngine;
using Vexe.Runtime.Types;
using DG.Tweening;
using System;

public class GoldController : BaseBehaviour
{
    public CanvasGroup sprite;

    private const float APPEAR_TIME = .5f;

    private Action<GoldController> onContactWithBall;

  public void Init(Action<GoldController> contactCallback)
  {
        this.onContactWithBall = contactCallback;
  }

  public void Appear()
  {
        sprite.alpha = 0;
                sprite.transform.localScale = new Vector2(0, 0);
        // The coin grows from zero to full size with an elastic ease while it spins a full turn.
        // The fade-in uses half of APPEAR_TIME (0.25 s), so the coin is opaque before the scale
        // settles.
        sprite.transform.DOScale(Vector3.one, APPEAR_TIME).SetEase(Ease.OutElastic);
        sprite.transform.DORotate(new Vector3(0,0,360), APPEAR_TIME, RotateMode.FastBeyond360).SetEase(Ease.OutBack);
        sprite.DOFade(1, APPEAR_TIME/2);
  }

  public void FadeOut()
  {
      sprite.DOFade(0, .3f).OnComplete(() =>
      {
          Destroy(gameObject);
      });
  }

  public void Disappear()
  {
        sprite.DOFade(0, .3f);
        // The coin grows to twice its size over 0.5 s while the shorter 0.3 s fade runs. The
        // object is destroyed only when the 0.5 s spin ends, after the fade is done.
        sprite.transform.DOScale(new Vector3(2 ,2), .5f).SetEase(Ease.OutCubic);
        sprite.transform.DORotate(new Vector3(0, 0, 360), .5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
          Destroy(gameObject);
      });
  }

    private void OnTriggerEnter2D(Collider2D col)
{
        if(col.gameObject.GetComponent<BallController>() != null)
        {
            if(onContactWithBall != null)
            {
                onContactWithBall(this);
            }
        }
    }
}
