/*
 * Popup offering a fixed gold bonus for watching a rewarded video. It hides itself before the
 * video is requested, then on success adds the bonus to the player's gold and confirms it with a
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupGetMoreGold : PopupBase
{
    public TextMeshProUGUI goldText;

    /// <summary>
    /// Set in the inspector; it is used both for the label and the amount granted.
    /// </summary>
    [SerializeField] private int bonusGold = 50;

	private void Start()
	{
        goldText.text = bonusGold + string.Empty;
	}

	public void OnTouchCloseButton()
    {
        Hide();
    }

    public void OnTouchGetMoreGold()
    {
        // Get more gold
        Hide();

		SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(() =>
		 {
             int gold = BasketUser.GetUserInfo().golds;

             // The new total is the stored gold plus the bonus, so 120 gold and a bonus of 50
             // gives UpdateGold(170, 50).
             SingletonDontDestroy<GameManager>.Instance.UpdateGold(gold + bonusGold, bonusGold);

             SingletonDontDestroy<PopupManager>.Instance.ShowMessage("You got " + bonusGold + " golds", "OK");

		 }, () =>
		{

			SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Can not watch video ads !", "OK");
		});
    }
}
