/*
 * Shows the score gained by a goal as text placed over a world point. Show moves the text to that
 * point, writes "+score" and hides the text 0.5 s later through Hide.
 */
using UnityEngine;
using DG.Tweening;
using Vexe.Runtime.Types;
using TMPro;

public class HoopScore : Singleton<HoopScore>
{

    const float APPEAR_DURATION = 1;
    const float SHOW_DURTION = .35f;

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI perfectText;
    public Transform appearWorldPos;

    public RectTransform fullScreenRect;

    // Use this for initialization
    void Start()
    {
        ResetScorePosition();

        var heightRatio = SceneUtil.GetHeightRatio();
        scoreText.gameObject.transform.localScale = new Vector2(heightRatio, heightRatio);
        perfectText.gameObject.transform.localScale = new Vector2(heightRatio, heightRatio);
    }

    public void ResetScorePosition()
    {
        var position = (Vector2)Camera.main.WorldToViewportPoint(appearWorldPos.position);
        // Viewport coordinates run from 0 to 1, so they are scaled by the rect size and shifted by
        // half of it to give an offset from the rect's centre. For example, viewport (0.5, 0.75)
        // on a 1080×1920 rect gives (0, 480).
        var anchoredPosition = new Vector2(position.x * fullScreenRect.rect.width - fullScreenRect.rect.width * .5f
            , position.y * fullScreenRect.rect.height - fullScreenRect.rect.height * .5f);
        GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
    }

    [Show]
    void Test()
    {
        Show(10, true);
    }

    public void Show(int score, bool isPefect)
    {
        ResetScorePosition();

        scoreText.gameObject.SetActive(true);

        scoreText.text = "+" + score;

        DOVirtual.DelayedCall(.5f, Hide);
    }

    public void Hide()
    {
        scoreText.gameObject.SetActive(false);
        perfectText.gameObject.SetActive(false);
    }
}
