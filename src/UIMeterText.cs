using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the current distance in meters on each meter event, with a scale pulse.
/// </summary>
public class UIMeterText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tweener _onChangeTextTweener;

	private Tweener _onScaleTextTweener;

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
		if (_onChangeTextTweener != null)
		{
			_onChangeTextTweener.Kill();
		}
		if (_onScaleTextTweener != null)
		{
			_onScaleTextTweener.Kill();
		}
		// Sets the value immediately, with an "m" suffix, so 12 shows "12m".
		text.text = number + "m";
		text.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		// The pulse eases from 1.3 to 1 over one second; the previous pulse was killed above.
		_onScaleTextTweener = text.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
	}
}
