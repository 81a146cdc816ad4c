using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows a short label for a bonus each time the bonus event fires, using the same scale, tilt and
/// timed-hide animation as the meter effect.
/// </summary>
public class UIBonusEffect : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tween _hideTweener;

	/// <summary>
	/// Public, so it can be tuned in the Inspector. The grow and swing take half of this time, and
	/// the hide waits the full time.
	/// </summary>
	public float effectDuration = 1.5f;

	private void OnEnable()
	{
		GameEventBroadcaster.OnGetBonusBroadcast += SetBonusType;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnGetBonusBroadcast -= SetBonusType;
	}

	private void SetBonusType(BonusType type)
	{
		// Unlike the meter effect, there is no null check on text here.
		text.gameObject.SetActive(true);
		text.text = GetText(type);
		float angle = UnityEngine.Random.Range(15f, 45f);
		text.gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
		text.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		// Kills any running tweens first, so back-to-back bonuses restart the animation.
		text.gameObject.transform.DOKill();
		if (_hideTweener != null)
		{
			_hideTweener.Kill();
		}
		text.gameObject.transform.DOScale(Vector3.one, effectDuration / 2f).SetEase(Ease.OutBack);
		text.gameObject.transform.DORotate(new Vector3(0f, 0f, -angle), effectDuration / 2f).SetEase(Ease.OutBack);
		// With ignoreTimeScale set to true, the label still hides while the game is paused.
		_hideTweener = DOVirtual.DelayedCall(effectDuration, delegate
		{
			text.gameObject.SetActive(false);
		}, true);
	}

	/// <summary>
	/// Maps the two known bonus types to labels.
	/// </summary>
	private string GetText(BonusType type)
	{
		switch (type)
		{
		case BonusType.ADD_BALL:
			return "+Ball";
		case BonusType.AIM_LONG:
			return "LONG AIM";
		default:
			// Any other type shows an empty label for the full effect duration.
			return string.Empty;
		}
	}
}
