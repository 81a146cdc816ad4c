/*
 * Shows stages one page at a time, paging left or right by drag or buttons. Each page is a pooled
 * item that slides in from a waiting point to the holder's position, while other pages slide out
 * and go back to the pool. _maxIndex is the last page index. _currentIndex is the page shown.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Types;
using DG.Tweening;

public class StageItemInfo
{
	public int index;
	public StageScrollView_Item item;
	/// <summary>
	/// Target slot of the last move: -1 left, 0 centre, 1 right; 99 means not moved yet.
	/// </summary>
	public int movingIndex = 99;
}

public class StageScrollView : BaseBehaviour
{
	#region configuration
	public List<StageItemInfo> itemInfoList = new List<StageItemInfo>();
	public Button leftButton;
	public Button rightButton;
	public GameObject stageScrollViewItemPrefab;
	public Transform stageHolder;
	public GameObject dotItemPrefab;
	public Transform dotsHolder;
	public List<DotItem> dotList = new List<DotItem>();
	public RectTransform backgroundRect;
	public RectTransform pointRect;
	public float scrollingTime = 0.75f;
	public Transform leftWaitingPoint;
	public Transform rightWaitingPoint;
	#endregion

	private int _currentIndex = -1;
	private int _maxIndex = -1;

	#region pooling system
	List<StageScrollView_Item> itemPools = new List<StageScrollView_Item>();

	/// <summary>
	/// Reuses the most recently pooled item, or creates one when the pool is empty.
	/// </summary>
	StageScrollView_Item GetItem()
	{
		StageScrollView_Item item = null;
		if (itemPools.Count > 0)
		{
			item = itemPools.Last();
			item.gameObject.SetActive(true);
			itemPools.RemoveAt(itemPools.Count - 1);
		}
		if (item) return item;

		return CreateNewItem();
	}

	void ReturnToPool(StageScrollView_Item item)
	{
		item.gameObject.SetActive(false);
		itemPools.Add(item);
	}

	StageScrollView_Item CreateNewItem()
	{
		var go = Instantiate(stageScrollViewItemPrefab, stageHolder);
		var item = go.GetComponent<StageScrollView_Item>();
		return item;
	}
	#endregion

	#region Class
	/// <summary>
	/// With a maximum of 100 and 25 stages per page, (100 - 1) / 25 gives a last index of 3, so
	/// pages 0 to 3.
	/// </summary>
	void Start()
	{
		// The last page is the one holding the stage maximum, with the item's own slot count per page.
		_maxIndex = (Constant.STAGE_MAX_NUMBER - 1) / stageScrollViewItemPrefab.GetComponent<StageScrollView_Item>().GetNumberOfLevel();
		CalculateLeftAndRightPoint();
		ReupdateScrollViewHeight();
		SetUp(BasketUser.GetHighestUnlockedStage(), BasketUser.GetHighestUnlockedStage());
	}

	void CalculateLeftAndRightPoint()
	{
		// The point rect is 2.6 times the background's width, with a height of 1.
		pointRect.sizeDelta = new Vector2(backgroundRect.rect.width * 2.6f, 1);
	}

	void OnEnable()
	{
		UserInteractManager.OnUserDrag += UserDrag;
	}

	void OnDisable()
	{
		UserInteractManager.OnUserDrag -= UserDrag;
	}
	#endregion

	#region event
	public void OnTouchRightButton()
	{
		UserDrag(false);
	}

	public void OnTouchLeftButton()
	{
		UserDrag(true);
	}
	#endregion

	#region function
	void UpdateLeftRightStatusButton()
	{
		leftButton.gameObject.SetActive(_currentIndex > 0);
		rightButton.gameObject.SetActive(_currentIndex < _maxIndex);
	}

	void UserDrag(bool isToRight)
	{
		// A drag to the right moves to the previous page and a drag to the left to the next one,
		// clamped to 0 through _maxIndex.
		SetItemIndex(Mathf.Clamp(isToRight ? _currentIndex - 1 : _currentIndex + 1, 0, _maxIndex));

		UpdateLeftRightStatusButton();
	}

	StageItemRange GetRangeOfStage(int stage, int numberOfStagesPerItem)
	{
		// This is the ceiling of stage over the page size, minus 1: with 25 per page, stage 25 is
		// index 0 and stage 26 is index 1.
		int index = (stage / numberOfStagesPerItem + (stage % numberOfStagesPerItem > 0 ? 1 : 0)) - 1;
		return GetRangeOfIndex(index, numberOfStagesPerItem);
	}

	StageItemRange GetRangeOfIndex(int index, int numberOfStagesPerItem)
	{
		// Page 1 with 25 per page yields stages 26 to 50, the end clamped to the stage maximum.
		int startIdx = (index * numberOfStagesPerItem) + 1;
		int endIdx = Mathf.Clamp(startIdx + numberOfStagesPerItem - 1, 0, Constant.STAGE_MAX_NUMBER);
		return new StageItemRange(startIdx, endIdx);
	}
	void AddItem(StageScrollView_Item mItem, int mIndex)
	{
		itemInfoList.Add(new StageItemInfo { item = mItem, index = mIndex });
	}

	void RemoveItem(StageItemInfo itemInfo)
	{
		if (itemInfoList.Contains(itemInfo))
		{
			ReturnToPool(itemInfo.item);
			itemInfoList.Remove(itemInfo);
		}
	}
	#endregion

	public void SetUp(int pointStage, int maxUnlockedStage)
	{
		int numberOfStagesPerItem = stageScrollViewItemPrefab.GetComponent<StageScrollView_Item>().GetNumberOfLevel();
		// Same page formula as GetRangeOfStage; maxUnlockedStage is not used here.
		int startIndex = (pointStage / numberOfStagesPerItem + (pointStage % numberOfStagesPerItem > 0 ? 1 : 0)) - 1;
		SetItemIndex(startIndex);
		UpdateLeftRightStatusButton();
	}

	void ReupdateScrollViewHeight()
	{
		RectTransform rect = GetComponent<RectTransform>();
		// The height shrinks by the banner height each time this runs.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
	}

	DotItem CreateDotItem()
	{
		var go = Instantiate(dotItemPrefab, dotsHolder);
		return go.GetComponent<DotItem>();
	}

	public void SetItemIndex(int index)
	{
		// An index past the last page is replaced by the last page.
		if (index > _maxIndex)
		{
			SetItemIndex(_maxIndex);
			return;
		}

		// Decides the side the new page enters from: a higher index enters from the right.
		bool isGrowUp = index - _currentIndex > 0;
		_currentIndex = index;

		System.Action<int, StageItemInfo> moveTo = (int posIndex, StageItemInfo beMovedItem) =>
		{
			// A page already headed for the slot keeps its running tween.
			if (posIndex == beMovedItem.movingIndex) return;

			beMovedItem.item.transform.DOKill();
			Vector3 pos = stageHolder.position;
			if (posIndex == -1)
				pos = leftWaitingPoint.position;
			if (posIndex == 1)
				pos = rightWaitingPoint.position;
			beMovedItem.movingIndex = posIndex;
			// When its move ends, a page that went to a side slot is returned to the pool and
			// dropped from the list.
			beMovedItem.item.transform.DOMove(pos, scrollingTime).OnComplete(() =>
			{
				if (posIndex != 0)
				{
					RemoveItem(beMovedItem);
				}
			});
		};

		// True when a listed page already has the current index, so no new page is created.
		bool isHasTheCurrentIsLess = false;
		foreach (StageItemInfo iteminfo in itemInfoList)
		{
			if (iteminfo.index > _currentIndex)
			{
				moveTo.Invoke(1, iteminfo);
			}
			else if (iteminfo.index == _currentIndex)
			{
				isHasTheCurrentIsLess = true;
				moveTo.Invoke(0, iteminfo);
			}
			else
			{
				moveTo.Invoke(-1, iteminfo);
			}
		}

		if (isHasTheCurrentIsLess == false)
		{
			var item = GetItem();
			item.SetUp(GetRangeOfIndex(_currentIndex, item.GetNumberOfLevel()));
			item.transform.position = isGrowUp ? rightWaitingPoint.position : leftWaitingPoint.position;
			item.transform.DOMove(stageHolder.position, scrollingTime);

			AddItem(item, _currentIndex);
		}
	}
}
