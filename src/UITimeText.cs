using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Runs a visible countdown whenever a time event fires, with a scale pulse.
/// </summary>
public class UITimeText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tweener _onChangeTextTweener;

	private Tweener _onScaleTextTweener;

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeTimeBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeTimeBroadcast -= OnChangeText;
	}

	private void OnChangeText(float time)
	{
		if (!text)
		{
			return;
		}
		if (_onChangeTextTweener != null)
		{
			_onChangeTextTweener.Kill();
		}
		if (_onScaleTextTweener != null)
		{
			_onScaleTextTweener.Kill();
		}
		// Counts from the given time to zero over that many seconds, using a linear ease so one
		// second passes per displayed second. Truncation shows 9.7 as "9s".
		_onChangeTextTweener = DOVirtual.Float(time, 0f, time, delegate(float f)
		{
			text.text = (int)f + "s";
		}).SetEase(Ease.Linear);
		text.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		_onScaleTextTweener = text.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
	}
}
