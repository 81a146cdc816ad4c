using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the stage number as plain text on each stage event.
/// </summary>
public class UIStageText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeStageBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeStageBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number)
	{
		if (!text)
		{
			return;
		}
		// No animation; the label is simply replaced.
		text.text = number + string.Empty;
	}
}
