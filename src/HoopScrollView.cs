/*
 * Builds the hoop shop strip and handles taps on its cells, in the same way as the ball shop but
 * with a single row. Start shrinks the panel by the banner height, sizes cells from the viewport
 * and creates one cell per hoop from the item holder. The cell matching the equipped hoop is
 * highlighted. Taps come back through OnTouchItem, which equips, offers a purchase or reports a
 * shortage of gold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoopScrollView : MonoBehaviour
{
	public GameObject hoopItemPrefab;

	public RectTransform content;

	public RectTransform viewport;

	public GameObject view;

	public ItemPicker picker;

	/// <summary>
	/// Filled in SetUp rather than CreateItem; SetPicker only reaches cells that are already in
	/// this list.
	/// </summary>
	private List<HoopScrollView_Item> items = new List<HoopScrollView_Item>();

	private void Start()
	{
		ReupdateScrollViewHeight();
		UpdateGridCellSize();
		SetUp(SingletonDontDestroy<ItemHolder>.Instance.hoopItems);
	}

	/// <summary>
	/// The parameter shadows the field, so the cell list is reached through this.items.
	/// </summary>
	public void SetUp(List<HoopItem> items)
	{
		for (int i = 0; i < items.Count; i++)
		{
			HoopScrollView_Item item = CreateItem();
			item.SetUp(items[i], OnTouchItem);
			// Added before the name check, so SetPicker can clear and highlight this cell.
			this.items.Add(item);
			if (BasketUser.GetUserInfo().currentHoopItemName.Equals(items[i].name))
			{
				SetPicker(item);
			}
		}
		ReupdateViewPort();
	}

	private void SetPicker(HoopScrollView_Item item)
	{
		items.ForEach(delegate(HoopScrollView_Item i)
		{
			i.SetPicked(false);
		});
		item.SetPicked(true);
	}

	private void UpdateGridCellSize()
	{
		GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
		RectTransform viewportRect = viewport.GetComponent<RectTransform>();
		// Five columns that fill the full viewport height, giving one row.
		grid.cellSize = new Vector2(viewportRect.rect.width / 5f, viewportRect.rect.height);
	}

	private void ReupdateViewPort()
	{
		if (items.Count <= 0)
		{
			return;
		}
		float x = content.GetComponent<GridLayoutGroup>().cellSize.x;
		// Content width is the cell width times the count, so 8 cells of 100 make 800; the height
		// is left unchanged.
		content.sizeDelta = new Vector2(x * items.Count, content.sizeDelta.y);
	}

	private void ReupdateScrollViewHeight()
	{
		RectTransform rect = GetComponent<RectTransform>();
		// Subtracts the banner height again on each call, so repeated calls keep shrinking the
		// panel.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
	}

	private HoopScrollView_Item CreateItem()
	{
		GameObject go = Instantiate(hoopItemPrefab);
		go.transform.SetParent(content);
		return go.GetComponent<HoopScrollView_Item>();
	}

	public void OnTouchItem(HoopScrollView_Item item)
	{
		// An unlocked hoop is highlighted and saved as the one in use.
		if (item.isUnlocked)
		{
			Debug.Log("HoopScrollView : OnTouchItem " + item.name);
			SetPicker(item);
			BasketUser.SetUsedHoop(item.hoopItem.name);
			return;
		}
		if (BasketUser.GetUserInfo().golds >= item.hoopItem.price)
		{
			string message = "Unlock with <color=ogrange>" + item.hoopItem.price + "</color> Stars";
			// The purchase and the unlock happen only when OK is chosen.
			SingletonDontDestroy<PopupManager>.Instance.ShowYesNo(message, "OK", "Cancel", delegate
			{
				SingletonDontDestroy<GameManager>.Instance.BuyHoop(item.hoopItem);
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
