/*
 * Shows a ball skin by keeping its BallItem and copying that item's sprite onto the renderer.
 */
using UnityEngine;

public class BallView : MonoBehaviour
{
    public SpriteRenderer ball;

    public BallItem ballItem;

    public void SetSkin(BallItem item) {
        ballItem = item;

        ball.sprite = item.ball;
    }
}
