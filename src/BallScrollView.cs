/*
 * Builds the ball shop grid and handles taps on its cells. Start shrinks this panel by the ad
 * banner height and sizes the grid cells from the viewport. It then creates one cell per ball from
 * the item holder and highlights the ball the user has equipped. Every cell reports taps back to
 * OnTouchItem, which equips an unlocked ball, offers to buy a locked one the user can afford, or
 * shows a popup when gold is short. The items list is the shared record of cells that SetPicker
 * walks to move the highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallScrollView : MonoBehaviour
{
	public GameObject ballItemPrefab;

	public RectTransform content;

	public RectTransform viewport;

	public RectTransform background;

	public GameObject view;

	public ItemPicker picker;

	/// <summary>
	/// Filled by CreateItem, so it always holds every cell built so far; SetPicker and
	/// ReupdateContentSize depend on it.
	/// </summary>
	public List<BallScrollView_Item> items = new List<BallScrollView_Item>();

	private void Start()
	{
		ReupdateScrollViewHeight();
		// Must run before SetUp, because ReupdateContentSize reads the cell size set here to
		// compute the content width.
		UpdateGridCellSize();
		SetUp(SingletonDontDestroy<ItemHolder>.Instance.ballItems);
	}

	public void SetUp(List<BallItem> balls)
	{
		for (int i = 0; i < balls.Count; i++)
		{
			BallScrollView_Item item = CreateItem();
			item.SetUp(balls[i], OnTouchItem);
			// Compares by name, so exactly one cell is highlighted only if ball names are unique.
			if (BasketUser.GetUserInfo().currentBallItemName.Equals(balls[i].name))
			{
				SetPicker(item);
			}
		}
		// Runs once after all cells exist; with an empty list it returns early and the content
		// keeps its size.
		ReupdateContentSize();
	}

	private void SetPicker(BallScrollView_Item item)
	{
		// Clears every cell's highlight first, so only one cell stays highlighted.
		items.ForEach(delegate(BallScrollView_Item i)
		{
			i.SetPicked(false);
		});
		item.SetPicked(true);
	}

	private void UpdateGridCellSize()
	{
		GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
		RectTransform viewportRect = viewport.GetComponent<RectTransform>();
		// Splits the viewport into five columns and two rows; a 500 by 300 viewport gives 100 by
		// 150 cells.
		grid.cellSize = new Vector2(viewportRect.rect.width / 5f, viewportRect.rect.height / 2f);
	}

	private void ReupdateContentSize()
	{
		if (items.Count <= 0)
		{
			return;
		}
		float y = content.GetComponent<GridLayoutGroup>().cellSize.y;
		float x = content.GetComponent<GridLayoutGroup>().cellSize.x;
		// Column count is items divided by two, rounded up: 7 items make 3 plus 1, so 4 columns,
		// and 100-wide cells give a 400-wide content.
		x = x * (items.Count / 2 + ((items.Count % 2 > 0) ? 1 : 0));
		// The grid is always two rows tall.
		y = y * 2f;
		content.sizeDelta = new Vector2(x, y);
	}

	private void ReupdateScrollViewHeight()
	{
		RectTransform rect = GetComponent<RectTransform>();
		// Subtracts the banner height from the current height, so each call shrinks the panel
		// again.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
	}

	private BallScrollView_Item CreateItem()
	{
		GameObject go = Instantiate(ballItemPrefab);
		go.transform.SetParent(content);
		BallScrollView_Item item = go.GetComponent<BallScrollView_Item>();
		// Registers the cell before SetUp can call SetPicker, so the highlight loop sees it.
		items.Add(item);
		return item;
	}

	public void OnTouchItem(BallScrollView_Item item)
	{
		// An unlocked ball is equipped and saved right away; no purchase is involved.
		if (item.isUnlocked)
		{
			Debug.Log("BallScrollView : OnTouchItem " + item.name);
			SetPicker(item);
			BasketUser.SetUsedBall(item.ballItem.name);
			return;
		}
		if (BasketUser.GetUserInfo().golds >= item.ballItem.price)
		{
			string message = "Unlock with <color=orange>" + item.ballItem.price + "</color> Golds";
			// The purchase and unlock only happen inside the OK callback; Cancel leaves the cell
			// locked. The bought ball is not highlighted or equipped here.
			SingletonDontDestroy<PopupManager>.Instance.ShowYesNo(message, "OK", "Cancel", delegate
			{
				SingletonDontDestroy<GameManager>.Instance.BuyBall(item.ballItem);
				item.Unlocked();
			});
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			SingletonDontDestroy<PopupManager>.Instance.ShowMessage("You do not have enought golds !", "OK");
		}
		else
		{
			SingletonDontDestroy<PopupManager>.Instance.ShowGetMoreGold();
		}
	}

	public void OnToggle(Toggle toggle)
	{
		view.SetActive(toggle.isOn);
	}
}
