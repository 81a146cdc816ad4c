/*
 * Shows a short pop-up of the change in meters each time the meter event fires. The subscription
 * exists only while the object is enabled.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UIAddMeterEffect : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tween _hideTweener;

	private float effectDuration = 1.5f;

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeMeterBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeMeterBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number, int amount)
	{
		if (!text)
		{
			return;
		}
		// Zero counts as a loss, so an amount of 0 shows "-0m". An amount of -3 shows "-3m".
		text.text = ((amount <= 0) ? "-" : "+") + Mathf.Abs(amount) + "m";
		text.gameObject.SetActive(true);
		float angle = UnityEngine.Random.Range(15f, 45f);
		text.gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
		text.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		// Stops the previous scale, rotate and hide tweens, so a new event restarts the effect
		// instead of stacking on it.
		text.gameObject.transform.DOKill();
		if (_hideTweener != null)
		{
			_hideTweener.Kill();
		}
		// Over half the duration (0.75 s at 1.5), the text shrinks from double size to normal and
		// swings from a random tilt to the opposite tilt.
		text.gameObject.transform.DOScale(Vector3.one, effectDuration / 2f).SetEase(Ease.OutBack);
		text.gameObject.transform.DORotate(new Vector3(0f, 0f, -angle), effectDuration / 2f).SetEase(Ease.OutBack);
		// The final argument makes the hide delay ignore Time.timeScale, so the text still
		// disappears when the game is paused.
		_hideTweener = DOVirtual.DelayedCall(effectDuration, delegate
		{
			text.gameObject.SetActive(false);
		}, true);
	}
}
