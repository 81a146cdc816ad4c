/*
 * Writes a gold amount as plain text into its label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIGold : MonoBehaviour
{
	#region configuration
	public TextMeshProUGUI goldText;
	#endregion

	public void SetUp(int gold)
	{
		goldText.text = gold + string.Empty;
	}
}
