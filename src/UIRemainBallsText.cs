using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows how many balls remain out of ten on each remaining-balls event.
/// </summary>
public class UIRemainBallsText : MonoBehaviour
{
	public TextMeshProUGUI text;

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeRemainBallBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeRemainBallBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number)
	{
		if (text)
		{
			// The denominator is fixed text, so 7 shows "7/10" whatever the real total is.
			text.text = number + "/10";
		}
	}
}
