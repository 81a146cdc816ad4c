using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the current score on each score event, counting up from the displayed value over one
/// second with a scale pulse.
/// </summary>
public class UIScoresText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tweener _onChangeTextTweener;

	private Tweener _onScaleTextTweener;

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeScoreBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeScoreBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number, int amount)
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
		// int.Parse reads the label, so the label must hold a plain integer before the first
		// event, or a FormatException is thrown. Float values are truncated for display.
		_onChangeTextTweener = DOVirtual.Float(int.Parse(text.text), number, 1f, delegate(float f)
		{
			text.text = (int)f + string.Empty;
		});
		text.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		_onScaleTextTweener = text.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
	}
}
