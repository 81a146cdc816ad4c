using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Keeps a label in step with the user's gold. It reads the saved amount at Start, then on each
/// gold event shows the new total at once and plays a short scale pulse.
/// </summary>
public class UIGoldText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private Tweener _onChangeTextTweener;

	private Tweener _onScaleTextTweener;

	private void Start()
	{
		text.text = BasketUser.GetUserInfo().golds + string.Empty;
	}

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeGoldNumberBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeGoldNumberBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number, int amount)
	{
		if (!text)
		{
			return;
		}
		// Killing the old pulse before starting a new one stops two scale tweens from fighting
		// over the same transform.
		if (_onChangeTextTweener != null)
		{
			_onChangeTextTweener.Kill();
		}
		if (_onScaleTextTweener != null)
		{
			_onScaleTextTweener.Kill();
		}
		// Shows the new total straight away, without counting up as the score labels do.
		text.text = number + string.Empty;
		text.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		_onScaleTextTweener = text.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
	}
}
