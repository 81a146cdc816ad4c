/*
 * Save-data record for a player: chosen ball and hoop names, best score and stage, gold, and lists
 * of unlocked item names.
 */
using System.Collections.Generic;

public class UserInfo {
	public string currentBallItemName;
	public string currentHoopItemName;

	public int maxScore;
	public int highestStage;
	public int golds;

	public List<string> unlockedBalls;
	public List<string> unlockedHoops;

	public UserInfo() {
		currentBallItemName = string.Empty;
		currentHoopItemName = string.Empty;

		golds = 0;
		highestStage = 1;

		unlockedBalls = new List<string>();
		unlockedHoops = new List<string>();
	}
}
