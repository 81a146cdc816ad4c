/*
 * Builds a rich-text string of sprite tags, one per character of the score.
 */
using UnityEngine;
using System.Security.Cryptography;

public static class BasketUtil
{
    public static string GetScoreText(int score)
    {
        var text = string.Empty;
        var stringScore = score.ToString();
        // Example: 305 gives three tags named "3", "0" and "5"; a negative score also produces a
        // tag named "-".
        foreach (var c in stringScore)
        {
            text += "<sprite name=\"" + c + "\">";
        }
        return text;
    }
}
