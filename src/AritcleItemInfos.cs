/*
 * Editor-creatable asset holding a list of AritcleItemInfo entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "AritcleItemInfos", order = 2)]
public class AritcleItemInfos : ScriptableObject
{
    public List<AritcleItemInfo> aritcleItemInfo = new List<AritcleItemInfo>();
}
