/*
 * Popup that shows a ball item through UIBall; OK closes it and Try closes it and then loads the
 * game scene, with every button disabled first so neither action runs twice.
 */
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupRewardInfo : PopupBase
{
    public UIBall ball;
    public Text missionText;
    public Text progressText;
    public Image progressBar;

    private BallItem item;

    public PopupRewardInfo() { }

    public void SetUp(BallItem item)
    {
        // The item is stored before InitInterface reads it.
        this.item = item;

        InitInterface();
    }

    private void InitInterface()
    {
        ball.SetUp(item);
    }

    public void OnTouchOKButton()
    {
        DisableAllButtons();

        Hide();
    }

    public void OnTouchTryButton()
    {
        DisableAllButtons();

        // The game scene is loaded from the Hide callback, not immediately.
        Hide(() =>
        {
            // Go to game scene
            SceneUtil.LoadScene("GameScene");
        });
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b =>
        {
            b.interactable = false;
        });
    }
}
