/*
 * Fills one page of stage buttons from a start and end range and lays them out on a 5 by 5 grid.
 * The page's number of levels is its number of slots.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Types;

public class StageItemRange
{
	public int startIdx;
	public int endIdx;

	public StageItemRange(int startIdx, int endIdx)
	{
		this.startIdx = startIdx;
		this.endIdx = endIdx;
	}
}

public class StageScrollView_Item : BaseBehaviour
{
	#region configuration
	public StageItemRange range;
	public List<StageScrollView_Item_Item> items = new List<StageScrollView_Item_Item>();
	#endregion

	public void SetUp(StageItemRange range)
	{
		this.range = range;

		for (int i = 0; i < items.Count; i++)
		{
			// Slots past the end get -1 and hide, so range 96 to 100 on a 25-slot page shows 5
			// buttons.
			if (range.startIdx + i <= range.endIdx)
			{
				items[i].SetUp(range.startIdx + i);
			}
			else
			{
				items[i].SetUp(-1);
			}
		}

		UpdateGridCellSize();
	}

	public int GetNumberOfLevel()
	{
		return items.Count;
	}

	void UpdateGridCellSize()
	{
		var layout = gameObject.GetComponent<GridLayoutGroup>();
		var rect = gameObject.GetComponent<RectTransform>();
		// Splits the page into a 5 by 5 grid whatever the slot count.
		layout.cellSize = new Vector2(rect.rect.width / 5, rect.rect.height / 5);
	}
}
