/*
 * Holds game-wide data in a singleton set in Awake: the system language code, a device Model
 * chosen from the screen's height-to-width ratio and item info tables. It also has an
 * explore-button flag whose setter updates UIManager's interaction icon and isCanExplore. Also
 * declares serializable records for item, article and plot entries.
 */
using System;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData data = null;

    public  static Model model;


    public ItemInfos itemInfos;
    public AritcleItemInfos AritcleItemInfos;

    public static string language;

    private bool _ExploreButtonIsOpen;
    /// <summary>
    /// Setting true shows the talk sprite while talking with an NPC, otherwise the explore sprite.
    /// Setting false restores the default sprite. Each set writes to UIManager, so
    /// UIManager.manager must already exist.
    /// </summary>
    public bool ExploreButtonIsOpen
    {
        set
        {
            _ExploreButtonIsOpen = value;
            if (_ExploreButtonIsOpen)
            {
                if (UIManager.manager.IsTalkWithNpc)
                {
                    UIManager.manager.InteractiveImage.sprite = UIManager.manager.TalkSprite;
                }
                else
                {
                    UIManager.manager.InteractiveImage.sprite = UIManager.manager.ExploreSprite;
                }
                UIManager.manager.isCanExplore = true;
            }
            else
            {
                UIManager.manager.InteractiveImage.sprite = UIManager.manager.defineSprite;
                UIManager.manager.isCanExplore = false;
            }
        }
        get
        {
            return _ExploreButtonIsOpen;
        }
    }
    private void Awake()
    {
        data = this;
        language = GetLocalLanguageStr();
        GetModel();
    }
    
    void Start()
    {
       
    }

   
    void Update()
    {
      
    }

    /// <summary>
    /// The ratio is height divided by width, rounded to two decimals, then matched exactly. For
    /// example, 1080x1920 portrait gives 1920/1080 = 1.777…, which rounds to 1.78 and maps to
    /// iphone. The same screen in landscape gives 0.5625, which rounds to 0.56 and maps to
    /// Android1. Anything unmatched falls to Android2.
    /// </summary>
    public void GetModel()
    {
        float aspect = (float)Screen.height / Screen.width;
        aspect = (float)Math.Round(aspect, 2);
        Debug.Log("aspect为:" + aspect + "\n屏幕高度为："+Screen.height+"   屏幕宽度为:"+Screen.width);
        if (aspect == 1.6f)
        {
            //16:10
            model = Model.iphone;
        }
        else if (aspect == 1.78f)
        {
            //16:9
            model = Model.iphone;
        }
        else if (aspect == 1.77f)
        {
            //16:9
            model = Model.iphone;
        }
        else if (aspect == 1.5f)
        {
            model = Model.iphone;
        }
        else if (aspect == 1.33f)
        {
            model = Model.ipad;
        }
        else if (aspect == 0.75f)
        {
            //ipad及其以前屏幕比列
            model = Model.ipad;
        }
        else if (aspect == 1.67f)
        {
            //5:3
            model = Model.iphone;
        }
        else if (aspect == 1.25f)
        {
            //5:4
            model = Model.ipad;
        }
        else if (aspect >= 2.17f)
        {
            //iphoneX屏幕比例
            model = Model.iphoneX;
        }
        else if (aspect == 0.46f)
        {
            //iphoneX横屏状态
            model = Model.iphoneX;
        }else if(aspect == 0.56f)
        {
            model = Model.Android1;
        }
        else
        {
            model = Model.Android2;
        }
        Debug.Log("mode"+model);
    }

    /// <summary>
    /// All three Chinese variants map to zh, and any language not listed falls back to en.
    /// </summary>
    private string GetLocalLanguageStr()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified: return "zh";
            case SystemLanguage.Chinese: return "zh";
            case SystemLanguage.ChineseTraditional: return "zh";
            case SystemLanguage.English: return "en";
            case SystemLanguage.Japanese: return "ja";
            case SystemLanguage.Korean: return "ko";
            default: 
                return "en";
        }
    }

}

[System.Serializable]
public class ItemInfo
{
    public ItemType type;
    public string description;
}



[System.Serializable]
public class AritcleItemInfo
{
    public ArticleType type;
    public string name;
    public string description;
    public Sprite Avatar;
}


[System.Serializable]
public class PlotInfo
{
    public CharactorType type;
    public string dialogue;
}
