/*
 * Pairs a game mode with its in-game UI root, and is serializable for inspector lists.
 */
using UnityEngine;

[System.Serializable]
public class IngameUIModeInfo
{
	public GameModeType type;
	public GameObject UIContent;
}
