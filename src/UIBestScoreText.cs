using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the best score for one game mode and raises it when a score event meets or beats it. Start
/// loads the stored best for the mode into the label, and events then count the label up to the new
/// value with a scale pulse.
/// </summary>
public class UIBestScoreText : MonoBehaviour
{
	public TextMeshProUGUI text;

	public GameModeType type;

	private int currentBestScore;

	private Tweener _onChangeTextTweener;

	private Tweener _onScaleTextTweener;

	private void Start()
	{
		currentBestScore = DataUtil.GetBestScore(type);
		// This fills the label with an integer, which OnChangeText later reads back with
		// int.Parse.
		text.text = currentBestScore + string.Empty;
	}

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
		// Lower scores are ignored; an equal score still replays the animation.
		if (number < currentBestScore)
		{
			return;
		}
		currentBestScore = number;
		if (_onChangeTextTweener != null)
		{
			_onChangeTextTweener.Kill();
		}
		if (_onScaleTextTweener != null)
		{
			_onScaleTextTweener.Kill();
		}
		// Counts from the value on screen, not from the stored best. If the previous count is cut
		// off midway, the next one starts from the partly counted number, for example 40 on the
		// way to 50.
		_onChangeTextTweener = DOVirtual.Float(int.Parse(text.text), number, 1f, delegate(float f)
		{
			text.text = (int)f + string.Empty;
		});
		// Starts at 1.3 times size and eases back to 1 over one second.
		text.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		_onScaleTextTweener = text.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
	}
}
