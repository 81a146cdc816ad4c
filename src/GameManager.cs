/*
 * Starts a game on the next load of "GameScene" after PrepareStartGame sets a one-shot flag. It
 * also ends games, counts them for the rating prompt, pauses, and handles gold spending. The start
 * coroutine sets up the ball manager, the mode controller and the hoop, waits for any tutorial,
 * then broadcasts the start. Goal and shot events trigger vibration and sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vexe.Runtime.Types;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameManager : SingletonDontDestroy<GameManager>
{
	#region configuration
	public GameModeInfo gameInfo;
	#endregion

	public bool isGameEnd;
	[SerializeField]
	private int _currentStage;
	public int showRatingEveryNumberOfGame = 3;
	private int showRatingCount;
	/// <summary>
	/// Set by PrepareStartGame and cleared by the first "GameScene" load, so a later load of that
	/// scene does not start a game by itself.
	/// </summary>
	private bool IsGameReadyToStart = false;

	#region class
	void Start()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		GameEventBroadcaster.OnBallGoalBroadcast += OnBallGoal;
		GameEventBroadcaster.OnBallShootedBroadcast += OnBallShooted;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
		GameEventBroadcaster.OnBallGoalBroadcast -= OnBallGoal;
		GameEventBroadcaster.OnBallShootedBroadcast -= OnBallShooted;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.name.Equals("GameScene"))
		{
			if (IsGameReadyToStart)
			{
				IsGameReadyToStart = false;
				StartCoroutine(C_GameStart());
			}
		}
	}

	[ShowAttribute]
	void ResetAllData()
	{
		PlayerPrefs.DeleteAll();
	}
	#endregion

	public void PrepareStartGame()
	{
		IsGameReadyToStart = true;
	}

	public void SetGameMode(GameModeType modeType)
	{
		gameInfo = SingletonDontDestroy<GameModeInfoHolder>.Instance.GetGameModeInfo(modeType);
	}

	#region game process
	IEnumerator C_GameStart()
	{
		// synchrolize to update the skin selected in the inventory
		Singleton<BallManager>.Instance.ResetLevel();
		Singleton<BallManager>.Instance.UpdateSkin(SingletonDontDestroy<ItemHolder>.instance.GetBallItem(BasketUser.GetUserInfo().currentBallItemName));
		Singleton<GameModeController>.Instance.SetConfiguration(gameInfo);
		Singleton<HoopController>.Instance.SetConfiguration(gameInfo);
		Singleton<HoopController>.Instance.UpdateSkin(BasketUser.GetUserInfo().currentHoopItemName);

		// Waits until the tutorial is closed, then 0.5 seconds more, before the game counts as
		// running.
		yield return StartCoroutine(C_ShowTutorial());
		yield return new WaitForSeconds(0.5f);
		isGameEnd = false;

		Debug.Log("<color=blue>GAME STARTED </color>");

		SingletonDontDestroy<GameEventBroadcaster>.instance.OnStartGame();
	}

	IEnumerator C_ShowTutorial()
	{
		if (!DataUtil.GetShowTutorial(gameInfo.modeType)) yield break;

		bool isShowed = false;
		SingletonDontDestroy<PopupManager>.Instance.ShowTutorial(gameInfo.tutorial, gameInfo.modeType, () =>
		{
			isShowed = true;
		});

		yield return new WaitUntil(() => isShowed);
	}

	public bool IsGameEnd()
	{
		return isGameEnd;
	}

	public void GameEnd()
	{
		// A second call after the game has ended does nothing, so the end event and rating count
		// happen once per game.
		if (isGameEnd) return;

		// destroy all popup yes no
		PopupManager popupManager = SingletonDontDestroy<PopupManager>.instance;
		List<System.Type> popupKindWantToKeep = new List<System.Type>();
		popupKindWantToKeep.Add(typeof(PopupYesNo));
		popupKindWantToKeep.Add(typeof(PopupMessage));
		popupManager.DestroyAllPopupOfKind(popupKindWantToKeep);

		Debug.Log("<color=blue>GAME END </color>");
		isGameEnd = true;
		SingletonDontDestroy<GameEventBroadcaster>.instance.OnGameEnd();
		CheckToShowRating();
	}

	public void CheckToShowRating()
	{
		// The count rises on every game end; with the default 3, the third game ends in a prompt
		// after 1 second unless rating is already recorded, and then the count goes back to 0.
		if (++showRatingCount >= showRatingEveryNumberOfGame && DataUtil.GetRating() == false)
		{
			DOVirtual.DelayedCall(1f,
			() =>
			{
				SingletonDontDestroy<PopupManager>.instance.ShowRating();
			});

			showRatingCount = 0;
		}
	}

	public void GamePause()
	{
		if (isGameEnd) return;

		// Only one pause popup at a time; a pause after game end is ignored.
		if (FindObjectOfType<PopupPause>() != null) return;

		PopupManager popupManager = SingletonDontDestroy<PopupManager>.Instance;
		// Both callbacks set time back to 1; the second also loads the home scene.
		popupManager.ShowPause(
		() =>
		{
			Time.timeScale = 1;
		},
		() =>
		{
			Time.timeScale = 1;
			SceneUtil.LoadScene("HomeScene");
		});

		// Time stops after the popup is shown.
		Time.timeScale = 0;
	}
	#endregion

	public int GetCurrentStage()
	{
		return _currentStage;
	}

	public void SetStage(int stage)
	{
		_currentStage = stage;
	}

	public void UpdateGold(int gold, int amount)
	{
		BasketUser.SetGolds(gold);
		SingletonDontDestroy<GameEventBroadcaster>.instance.OnChangeGolds(gold, amount);
	}

	public bool IsUnlockThisBall(BallItem b)
	{
		return BasketUser.IsUnlockThisBall(b.name);
	}

	public void BuyBall(BallItem item)
	{
		BasketUser.UnlockBall(item.name);
		// The new total is the stored gold less the price; UpdateGold saves it and broadcasts it
		// with the price as the amount.
		int gold = BasketUser.GetUserInfo().golds - item.price;
		UpdateGold(gold, item.price);
	}

	public void BuyHoop(HoopItem item)
	{
		BasketUser.UnlockHoop(item.name);
		int gold = BasketUser.GetUserInfo().golds - item.price;
		UpdateGold(gold, item.price);
	}

	#region event handler
	private void OnBallGoal(BallController ball, bool isPerfect)
	{
		SingletonDontDestroy<VibrateController>.instance.ActiveVibrate();
		if (isPerfect)
		{
			SingletonDontDestroy<BasketSoundManager>.instance.PlaySound(SoundType.PERFECT);
		}
	}

	private void OnBallShooted(BallController ball)
	{
		SingletonDontDestroy<BasketSoundManager>.instance.PlaySound(SoundType.SHOOT);
	}
	#endregion

}
