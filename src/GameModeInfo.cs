/*
 * Serializable settings for one game mode, with constructor defaults and a Clone that copies every
 * field.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameModeInfo
{
    public GameModeType modeType;
    public float beginTime;
    public int beginDistance;
    public int numberOfDots;
    public int startLives;
    public string tutorial;
    public int continuesTimes;

    /// <summary>
    /// Defaults are arcade mode, 5 lives, 30 dots and 1 continue, with zero time and distance;
    /// tutorial is left null.
    /// </summary>
    public GameModeInfo()
    {
        modeType = GameModeType.ARCADE;
        startLives = 5;
        beginTime = 0;
        beginDistance = 0;
        numberOfDots = 30;
        continuesTimes = 1;
    }

    /// <summary>
    /// Every field is a value type or an immutable string, so the field-by-field copy is fully
    /// independent, and changing it leaves the original untouched.
    /// </summary>
    public GameModeInfo Clone()
    {
        return new GameModeInfo()
        {
            modeType = modeType,
            beginTime = beginTime,
            beginDistance = beginDistance,
            numberOfDots = numberOfDots,
            startLives = startLives,
            tutorial = tutorial,
            continuesTimes = continuesTimes,
        };
    }
}
