/*
 * A stage button: SetUp shows the stage number, a locked color, and stars, or hides the button for
 * a negative stage. A touch on an unlocked stage asks to confirm, then starts that stage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StageScrollView_Item_Item : MonoBehaviour
{
	#region configuration
	public Image stageBackground;
	public TextMeshProUGUI stageText;
	public Color disableColor;
	public GameObject rewardObj;
	public UIStars stars;
	#endregion

	bool isUnlocked;
	int stage;

	public void SetUp(int stage)
	{
		if (stage < 0)
		{
			stars.SetUp(-1);
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		this.stage = stage;

		// Unlocked when the stage is at or below the highest unlocked stage.
		isUnlocked = stage <= BasketUser.GetHighestUnlockedStage();
		stageBackground.color = isUnlocked ? Color.white : disableColor;
		stageText.text = stage + string.Empty;
		stars.SetUp(DataUtil.GetStarsOfLevel(stage));
	}

	public void OnTouchItem()
	{
		Debug.Log("Just touch stage: " + stage);
		// A touch on a locked stage only logs.
		if (isUnlocked == false) return;

		SingletonDontDestroy<PopupManager>.Instance.ShowYesNo("Start stage " + stage + " ?", "OK", "Cancel", () =>
		{
			SingletonDontDestroy<GameManager>.Instance.SetStage(stage);
			// Sets the one-shot flag so the game starts when GameScene loads.
			SingletonDontDestroy<GameManager>.Instance.PrepareStartGame();
			SceneUtil.LoadScene("GameScene");
		});
	}
}
