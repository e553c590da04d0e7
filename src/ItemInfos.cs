/*
 * Editor-creatable asset holding the ItemInfo list that Items reads from.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemInfos", order = 1)]
public class ItemInfos : ScriptableObject
{
    public List<ItemInfo> itemInfo = new List<ItemInfo>();
}
