/*
 * Popup asking for a rating that opens the rating URL and records that the player rated.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRating : PopupBase {

    public PopupRating() { }

    public void OnTouchRateButton()
    {
        Hide();

        Debug.Log("PopupRating : On rate game");

        Application.OpenURL(Constant.RATING_URL);

        // The rating is recorded after the URL is opened.
        DataUtil.SetRating(true);
    }

    public void OnTouchNoButton()
    {
        Hide();
    }
}
