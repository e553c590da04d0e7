/*
 * Wraps Umeng analytics calls. Start keeps the object across scene loads and starts the SDK.
 * OnOpenNewPage ends the current page before beginning the new one, so each PageBegin after the
 * first is preceded by a PageEnd. The other methods forward purchases, item use, level progress,
 * events and bonuses to GA and Analytics, and the static strings hold page, energy and level
 * names.
 */
using Umeng;
using UnityEngine;

public class UmengSDKManager : MonoBehaviour
{
    public string curActivePage = string.Empty;
    public static string FIRST_MENU_PAGE_NAME = "StartPage";
    public static string MENU_PAGE_NAME = "MenuPage";
    public static string MAP_PAGE_NAME = "MapPage";
    public static string PLAY_PAGE_NAME = "GamePage";
    public static string UNIT_PAGE_NAME = "UnitPage";
    public static string QUEST_PAGE_NAME = "QuestPage";
    public static string SKILL_PAGE_NAME = "SkillPage";
    public static string LIBRARY_PAGE_NAME = "LibraryPage";
    public static string SHOP_PAGE = "ShopPage";





    public static string ENERGY_ONE_NAME = "Life_1";
    public static string ENERGY_FULL_NAME = "Life_full";
    public static int DIAMOND_STAR_RATE = 50;
    public static string PRE_BOOST_NAME = "ExtraExp_x";
    public static string NORMAL_LEVEL_NAME = "NormalLevel_";
    public static string HARD_LEVEL_NAME = "HardLevel_";
    /// <summary>
    /// Static and never changed here, so every instance's Start keeps its object across loads.
    /// </summary>
    private static bool _dontDestroy = true;


    // Use this for initialization
    void Start()
    {
        if (_dontDestroy)
            DontDestroyOnLoad(gameObject);
        Initial();
    }

    public void Initial()
    {
        UmengSDKInit();
        CheckFirstLaunch();
    }

    private void CheckFirstLaunch()
    {

    }

    private void UmengSDKInit()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Google Play");
    }



    public void OnOpenNewPage(string newPageName)
    {
        // Opening the page that is already current does nothing, so repeated calls do not restart
        // it.
        if (newPageName == curActivePage)
        {
            return;
        }
        Debug.Log("结束：" + curActivePage + "  开始:" + newPageName);
        // The first page gets only PageBegin. An empty current page going to StartPage calls only
        // PageBegin(StartPage); StartPage going to MenuPage calls PageEnd(StartPage), then
        // PageBegin(MenuPage).
        if (curActivePage != string.Empty)
            PageEnd(curActivePage);//关闭当前页面
        curActivePage = newPageName;
        PageBegin(curActivePage);//进入新的页面
    }

    public void UmentSDK_Pay(double cash, double diamonds)
    {
        // Always reports GA.PaySource.AppStore as the source.
        GA.Pay(cash, GA.PaySource.AppStore, diamonds);
    }

    public void UmentSDK_Pay(double cash, string productID, int amount, double price)
    {
    }

    public void UmengSDK_Buy(string itemName, int number, double price)
    {
        GA.Buy(itemName, number, price);
    }

    public void UseItems(string itemName, int number, double price)
    {
        GA.Use(itemName, number, price);
    }

    public void OnPlayerLevel(int newLevel)
    {
        GA.SetUserLevel(newLevel);
    }

    public void StartLevel(string levelName)
    {
        GA.StartLevel(levelName);
    }

    public void FinishLevel(string levelName)
    {
        GA.FinishLevel(levelName);
    }

    public void FailLevel(string levelName)
    {
        GA.FailLevel(levelName);
    }

    public void PageBegin(string pageName)
    {
        Umeng.Analytics.PageBegin(pageName);
    }

    public void PageEnd(string pageName)
    {
        Umeng.Analytics.PageEnd(pageName);
    }

    public void EventCount(string eventId)
    {

        Umeng.Analytics.Event(eventId);
    }

    public void EventCount(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    public void BonusCount(int amount, GA.BonusSource source)
    {
        GA.Bonus(amount, source);
    }
}
