/*
 * Shows the in-game panel for the current game mode and passes pause touches to the game manager.
 * AwakeEx indexes the configured panels by mode, then turns on the panel for the mode in the game
 * info.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIIngame : Singleton<UIIngame>
{
    public List<IngameUIModeInfo> modeInfos = new List<IngameUIModeInfo>();

    Dictionary<GameModeType, GameObject> _modeMap = new Dictionary<GameModeType, GameObject>();

    protected override void AwakeEx()
    {
        modeInfos.ForEach(m =>
        {
            // A later entry with the same type replaces an earlier one.
            _modeMap[m.type] = m.UIContent;
        });

        SetUIByMode(SingletonDontDestroy<GameManager>.Instance.gameInfo.modeType);
    }

    public void SetUIByMode(GameModeType type )
    {
        // A mode with no configured panel shows nothing, and panels for other modes are never
        // turned off here.
        if (!_modeMap.ContainsKey(type)) return;

        _modeMap[type].SetActive( true);
    }

    public void OnTouchPauseButton()
    {
        SingletonDontDestroy<GameManager>.Instance.GamePause();
    }
}
