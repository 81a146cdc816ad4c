/*
 * Home screen buttons. Arcade, time and distance set the mode, set the start flag and load the
 * game scene. Stage mode goes to the stage list first, where a stage button sets the flag.
 */
using UnityEngine;

public class UIHome : MonoBehaviour
{

	public void OnTouchArcadeGameMode()
	{
		Debug.Log("UIHome : OnTouchArcadeGameMode");
		SingletonDontDestroy<GameManager>.Instance.SetGameMode(GameModeType.ARCADE);
		SingletonDontDestroy<GameManager>.Instance.PrepareStartGame();
		LoadIngame();
	}

	public void OnTouchStageGameMode()
	{
		Debug.Log("UIHome : OnTouchStageGameMode");
		SingletonDontDestroy<GameManager>.Instance.SetGameMode(GameModeType.STAGE);
		SceneUtil.LoadScene("StageScene");
	}

	public void OnTouchTimeGameMode()
	{
		Debug.Log("UIHome : OnTouchTimeGameMode");
		SingletonDontDestroy<GameManager>.Instance.SetGameMode(GameModeType.TIME);
		SingletonDontDestroy<GameManager>.Instance.PrepareStartGame();
		LoadIngame();
	}

	public void OnTouchDistanceGameMode()
	{
		Debug.Log("UIHome : OnTouchDistanceGameMode");
		SingletonDontDestroy<GameManager>.Instance.SetGameMode(GameModeType.DISTANCE);
		SingletonDontDestroy<GameManager>.Instance.PrepareStartGame();
		LoadIngame();
	}

	void LoadIngame()
	{
		SceneUtil.LoadScene("GameScene");
	}

	public void OnTouchButtonSetting()
	{
		Debug.Log("UIHome : OnTouchButtonSetting");
		SingletonDontDestroy<PopupManager>.Instance.ShowSetting(DataUtil.GetMusic(), DataUtil.GetVibrate());
	}


	public void OnTouchButtonMoreGame()
	{
		Debug.Log("UIHome : OnTouchButtonMoreGame");
		Application.OpenURL(Constant.MOREGAME_URL);
	}

	public void OnTouchButtonRating()
	{
		Debug.Log("UIHome : OnTouchButtonRating");
		Application.OpenURL(Constant.RATING_URL);
		// Recording the rating stops later rating prompts at game end.
		DataUtil.SetRating(true);
	}

	public void OnTouchShopButton()
	{
		Debug.Log("UIHome : OnTouchShopButton");
		SceneUtil.LoadScene("InventoryScene");
	}
}
