/*
 * Shows a "+ N Golds" message whenever the gold-change event fires. The text pops from 1.2× to
 * normal size, waits, then fades out and hides itself.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UIAddGold : MonoBehaviour
{
    public TextMeshProUGUI text;

    Tween _hideTweener;

    public float effectDuration = 1.5f;

    private void OnEnable()
    {
        GameEventBroadcaster.OnChangeGoldNumberBroadcast += SetAddGolds;
    }

    private void OnDisable()
    {
        GameEventBroadcaster.OnChangeGoldNumberBroadcast -= SetAddGolds;
    }

    /// <summary>
    /// Earlier scale and fade tweens and the hide timer are stopped, so a quick second pickup
    /// restarts the effect.
    /// </summary>
    private void SetAddGolds(int finalGold, int amount)
    {
        text.gameObject.SetActive(true);
        text.text = "+ " + amount + " Golds";

        text.gameObject.transform.DOKill();
        text.DOKill();
        // A previous fade may have left the text transparent, so setting it to full white makes it
        // visible again.
        text.color = Color.white;

        if (_hideTweener != null)
        {
            _hideTweener.Kill();
        }

        text.gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        text.gameObject.transform.DOScale(Vector3.one, effectDuration / 3).SetEase(Ease.InOutBack);
        // With an effectDuration of 1.5, the pop takes 0.5 s, the fade starts at 1.0 s and the
        // text is hidden at 1.5 s.
        _hideTweener = DOVirtual.DelayedCall(effectDuration * 2 / 3, () =>
        {
            text.DOFade(0, effectDuration / 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                text.gameObject.SetActive(false);
            });
        });
    }
}
