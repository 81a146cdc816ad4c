/*
 * A single cell in the ball shop grid. SetUp reads the ball's unlock state from the user data,
 * dims the ball and shows its price when it is locked, and keeps the owner's callback. OnTouchItem
 * forwards the tap to that callback.
 */
using System;
using UnityEngine;

public class BallScrollView_Item : MonoBehaviour
{
	public UIBall ball;

	public UIGold gold;

	public BallItem ballItem;

	public GameObject picker;

	public bool isUnlocked;

	private Action<BallScrollView_Item> touchItemCallback;

	public void SetUp(BallItem item = null, Action<BallScrollView_Item> callback = null)
	{
		touchItemCallback = callback;
		// A null item hides the cell, but the callback is still stored.
		if (item == null)
		{
			gameObject.SetActive(false);
			return;
		}
		ballItem = item;
		isUnlocked = BasketUser.IsUnlockThisBall(item.name);
		ball.SetDim(!isUnlocked);
		gold.gameObject.SetActive(!isUnlocked);
		// The price label is set up only for locked balls; unlocked ones keep it hidden.
		if (!isUnlocked)
		{
			gold.SetUp(item.price);
		}
		ball.SetUp(item);
	}

	public void SetPicked(bool isPicked)
	{
		picker.gameObject.SetActive(isPicked);
	}

	/// <summary>
	/// Updates the visuals and the flag in place after a purchase, without reading the user data
	/// again.
	/// </summary>
	public void Unlocked()
	{
		ball.SetDim(false);
		isUnlocked = true;
		gold.gameObject.SetActive(false);
	}

	public void OnTouchItem()
	{
		if (touchItemCallback != null)
		{
			touchItemCallback(this);
		}
	}
}
