/*
 * Scene-level holder of sprites, NPC objects, start markers and effect objects that the plot
 * coroutines read. Its Start resets the UI and, for the pharmacy and depot levels, sets the
 * controlled character info and starts that level's opening plot; other levels start no plot.
 */
using UnityEngine;

public class ScenceManager : MonoBehaviour {

    public GameObject Shading;
    /// <summary>
    /// Spare character slot; ShowSirTalkOnSecond stores the displaced character here and
    /// reactivates it later.
    /// </summary>
    public GameObject Charactor;

    [Header("CharactorSprite")]
    public Sprite GirlLeftIdleImage;
    public Sprite GirlRightIdleImage;
    public Sprite UncleNpcTalkImage;

    [Header("CharactorGameobject")]
    public GameObject UncleNpc;
    public GameObject UncleItem;
    public GameObject SirNpc;
    public GameObject SirNpcP;
    public GameObject SirNpcM;
    public GameObject GrilNpcS;
    public GameObject GrilNpcM;
    public GameObject MonsterM;

    [Header("StartPosition")]
    public GameObject AisleStart;
    public GameObject BridgeStart;
    public GameObject MountainStart;
    public GameObject GrilRestStart;
    public GameObject RoofStart;
    public GameObject SecondFloorStart;
    public GameObject GrilRest;
    public GameObject GroStart;
    public GameObject PatioStart;

    [Header("ScenceEffect")]
    public GameObject Blood;
    public GameObject Iron;
    public GameObject GroDoor;
    public GameObject Pliers;


	// Use this for initialization
	void Start () {
        GameManager.manager.FindOperateCharactor();
        UIManager.manager.GameOverPanel.SetActive(false);
        UIManager.manager.gm_Occlusion.SetActive(false);
        // PlotManager.manager must already be assigned, which PlotManager does in its own Start;
        // the opening plot then finds this component by the object name ScenceManager.
        if (Application.loadedLevelName == "pharmacy")
        {
            PlayerData.data.SetNowOperateCharaInfo(0, 1);
            PlotManager.manager.ShowPlot(PlotManager.Gril);
        }
        else if (Application.loadedLevelName == "depot")
        {
            PlayerData.data.SetNowOperateCharaInfo(2, 1);
            PlotManager.manager.ShowPlot(PlotManager.OnAisle);
        }
	}
}
