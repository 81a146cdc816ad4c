/*
 * Shows a HoopItem skin with UI Images; SetDim either greys the skin out or restores its full
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UIHoop : MonoBehaviour
{
    public Image axle;
    public Image basket;
    public Image basketFrontNet;
    public Image basketBackNet;

    public HoopItem item;

    public void SetUp(HoopItem item)
    {
        this.item = item;
        axle.sprite = item.axle;
        basket.sprite = item.basket;
        basketFrontNet.sprite = item.basketNetFront;
        basketBackNet.sprite = item.netBack;
    }

    public void SetDim (bool flag)
    {
        // Dimming halves each colour channel and keeps full opacity. Passing false restores plain
        // white, which shows the sprites unchanged.
        axle.color = flag ? new Color(0.5f,0.5f,0.5f,1) : new Color(1f, 1f, 1f, 1); 
        basket.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1f, 1f, 1f, 1);
        basketFrontNet.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1f, 1f, 1f, 1);
        basketBackNet.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1f, 1f, 1f, 1);
    }
}
