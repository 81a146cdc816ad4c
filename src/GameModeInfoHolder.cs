/*
 * Turns the inspector-edited list of type and info pairs into a dictionary on awake, then serves
 * mode info by type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameModeInfoItem
{
    public GameModeType type;
    public GameModeInfo info;
}

public class GameModeInfoHolder : SingletonDontDestroy<GameModeInfoHolder>
{
    public List<GameModeInfoItem> modeInfos = new List<GameModeInfoItem>();
    private Dictionary<GameModeType, GameModeInfo> _modeMap = new Dictionary<GameModeType, GameModeInfo>();

    protected override void AwakeEx()
    {
        modeInfos.ForEach((m) => {
            // Assigning through the indexer means a later entry with the same type replaces an
            // earlier one instead of throwing.
            _modeMap[m.type] = m.info;
        });
    }

    public GameModeInfo GetGameModeInfo(GameModeType type)
    {
        if (_modeMap.ContainsKey(type))
        {
            return _modeMap[type];
        }
        // An unknown type returns a new default GameModeInfo rather than null.
        return new GameModeInfo();
    }
}
