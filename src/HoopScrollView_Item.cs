/*
 * A single hoop cell. SetUp shows the hoop's sprite, reads whether the user has unlocked it, and
 * greys it out with its price when locked. Unlocked clears those marks after a purchase, and
 * OnTouchItem forwards taps to the owner's callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HoopScrollView_Item : MonoBehaviour
{
	public Image hoopImage;

	public UIGold gold;

	public GameObject picker;

	private Action<HoopScrollView_Item> touchItemCallback;

	public HoopItem hoopItem;

	public bool isUnlocked;

	public void SetUp(HoopItem item = null, Action<HoopScrollView_Item> callback = null)
	{
		touchItemCallback = callback;
		// A null item hides the cell; the callback is still kept.
		if (item == null)
		{
			gameObject.SetActive(false);
			return;
		}
		hoopItem = item;
		isUnlocked = BasketUser.IsUnlockThisHoop(item.name);
		hoopImage.sprite = item.adverBackground;
		gold.gameObject.SetActive(!isUnlocked);
		if (!isUnlocked)
		{
			gold.SetUp(item.price);
		}
		// Dimming is applied last, after the sprite is set.
		SetDim(!isUnlocked);
	}

	public void Unlocked()
	{
		SetDim(false);
		gold.gameObject.SetActive(false);
		isUnlocked = true;
	}

	public void SetPicked(bool isPicked)
	{
		picker.gameObject.SetActive(isPicked);
	}

	public void SetDim(bool flag)
	{
		// Locked hoops are drawn at half brightness with full opacity; unlocked ones use white,
		// which leaves the sprite's own colours unchanged.
		hoopImage.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1f) : new Color(1f, 1f, 1f, 1f);
	}

	public void OnTouchItem()
	{
		if (touchItemCallback != null)
		{
			touchItemCallback(this);
		}
	}
}
