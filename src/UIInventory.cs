/*
 * Inventory screen that shows the player's gold, offers a reward video worth bonusGold, and goes
 * back to the home scene. A finished video adds the bonus through the game manager, and a popup
 * reports either success or failure.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIInventory : MonoBehaviour
{
    public UIGold gold;
    public Button watchVideo;
    public TextMeshProUGUI goldText;
    public int bonusGold = 50;

    void Start()
    {
        if (gold)
        {
            gold.SetUp(BasketUser.GetUserInfo().golds);
        }

        if (goldText)
        {
            goldText.text = bonusGold+string.Empty;
        }
    }

    public void OnTouchBackToHome()
    {
        SceneUtil.LoadScene("HomeScene");
    }

    public void OnTouchWatchVideoButton()
    {
        // Disabled before the request so a second touch can't start another video while one is
        // pending.
        watchVideo.interactable = false;
        SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(() =>
        {
            int currentGold = BasketUser.GetUserInfo().golds;
            // Passes the new total and the amount added. For example, with 120 golds the call gets
            // 170 and 50.
            SingletonDontDestroy<GameManager>.Instance.UpdateGold(currentGold + bonusGold, bonusGold);

            SingletonDontDestroy<PopupManager>.Instance.ShowMessage("You got " + bonusGold + " golds", "OK", null);
            watchVideo.interactable = true;

        }, () =>
        {
            SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Can not watch video ads !", "OK", null);
            watchVideo.interactable = true;
        });
    }
}
