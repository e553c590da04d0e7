/*
 * Asset, creatable from the Create menu, that stores an ordered list of speaker-and-dialogue
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Plot",order =2)]
public class Plot : ScriptableObject
{
    public List<PlotInfo> plotInfo = new List<PlotInfo>();
}
