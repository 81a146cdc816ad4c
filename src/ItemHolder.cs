/*
 * Persistent registry of ball, hoop and world items, filled through its public lists and looked up
 * by name. Each lookup scans its list in order and returns the first item whose name equals the
 * given string exactly, so with duplicate names the earlier entry wins. null means no match, and
 * callers must handle it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ItemHolder : SingletonDontDestroy<ItemHolder>
{
    public List<BallItem> ballItems;
    public List<HoopItem> hoopItems;
    public List<WorldItem> worldItem;

    public BallItem GetBallItem(string itemName)
    {
        foreach (var i in ballItems)
        {
            // string.Equals is ordinal and case-sensitive, so "hoop_1" would not match "Hoop_1".
            if (i.name.Equals(itemName))
            {
                return i;
            }
        }

        return null;
    }

    public HoopItem GetHoopItem(string itemName)
    {
        foreach (var i in hoopItems)
        {
            if (i.name.Equals(itemName))
            {
                return i;
            }
        }

        return null;
    }

    public WorldItem GetWorldItem(string itemName)
    {
        foreach (var i in worldItem)
        {
            if (i.name.Equals(itemName))
            {
                return i;
            }
        }

        return null;
    }
}
