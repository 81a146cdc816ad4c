/*
 * Game-over popup that shows the best score and the last score, and leaves for the home scene or
 * restarts the game scene. Both exits first disable every child button so a second tap cannot
 * start another scene load while the popup hides.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Vexe.Runtime.Extensions;

public class PopupEndGame : PopupBase
{
    public TextMeshProUGUI bestText;
    public TextMeshProUGUI scoreText;

    public PopupEndGame() { }

    public void SetUp(int bestScore, int score)
    {
        // Appending an empty string turns each int into its decimal text, so 120 becomes "120".
        bestText.text = bestScore + string.Empty;
        scoreText.text = score + string.Empty;
    }

    public void OnTouchHomeButton()
    {
        DisableAllButtons();

        Hide();

        SceneUtil.LoadScene("HomeScene");
    }

    public void OnTouchRetryButton()
    {
        DisableAllButtons();

        // The game is prepared before the game scene is loaded.
        SingletonDontDestroy<GameManager>.Instance.PrepareStartGame();

        Hide();

        SceneUtil.LoadScene("GameScene");
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b =>
        {
            b.interactable = false;
        });
    }
}
