/*
 * Manages a fixed row of item slots, a detail pane for the selected item, and the vitals of two
 * controlled characters. Adding, removing and clearing items keep each slot's fields and
 * PlayerData.MyArticle in step, then call SetItemStatus so the slot redraws. SetArticleInfo and
 * SelectItem share the slots' isSelect flags and their Select child markers. OnEnable refreshes
 * the detail pane and the character stats each time the panel opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArticlePanel : MonoBehaviour {

    public GameObject Article;
    public Image Article_Avatar;
    public Text Article_Name;
    public Text Article_Description;

    public Image Chara1_Avatar;
    public Text Chara1_life;
    public Text Chara1_Spirit;

    public Image Chara2_Avatar;
    public Text Chara2_life;
    public Text Chara2_Spirit;

    /// <summary>
    /// Slots are kept in display order, and AddAritcleItem fills the earliest empty one.
    /// </summary>
    public AritcleItem[] AllItem;
    public Sprite[] ArticleSprite;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    void OnEnable()
    {
        SetArticleInfo();
        SetCharaInfo();
    }

    /// <summary>
    /// Walks the slots in order and stops at the first slot that already holds aType or at the
    /// first empty one, so if every slot holds another type nothing is added. A newly filled slot
    /// is marked selected. Its sprite comes from the info table entry at the enum value minus one,
    /// so a type with value 3 reads entry 2.
    /// </summary>
    public void AddAritcleItem(ArticleType aType)
    {
        if(aType == ArticleType.None)
        {
            return;
        }
        foreach(AritcleItem item in AllItem)
        {
            if (item.Type == aType)
                return;

            if (item.ThisItemIsNull)
            {
                item.Type = aType;
                item.AritcleImage.sprite = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)aType - 1].Avatar;
                item.ThisItemIsNull = false;
                item.isSelect = true;
                PlayerData.MyArticle.Add(aType);
                item.SetItemStatus();
                return;
            }
        }
    }

    public void RemoveAritcleItem(ArticleType aType)
    {
        if (aType == ArticleType.None)
        {
            return;
        }
        foreach (AritcleItem item in AllItem)
        {
            if (item.Type == aType)
            {
                item.Type = ArticleType.None;
                item.isSelect = false;
                item.ThisItemIsNull = true;
                PlayerData.MyArticle.Remove(aType);
                item.SetItemStatus();
                return;
            }
        }
    }

    /// <summary>
    /// The type is removed from MyArticle before Type is reset, because the removal reads it.
    /// </summary>
    public void ClearAritcle()
    {
        foreach (AritcleItem item in AllItem)
        {
            if (item.Type != ArticleType.None)
            {
                item.isSelect = false;
                item.ThisItemIsNull = true;
                PlayerData.MyArticle.Remove(item.Type);
                item.Type = ArticleType.None;
                item.SetItemStatus();
            }
        }
    }

    /// <summary>
    /// Clears every selection marker and then selects sItem, but refreshes the detail pane only
    /// when that slot holds an item.
    /// </summary>
    public void SelectItem(AritcleItem sItem)
    {
        foreach(AritcleItem item in AllItem)
        {
            if (item.isSelect)
            {
                item.isSelect = false;
                item.transform.Find("Select").gameObject.SetActive(false);
            }
        }
        sItem.isSelect = true;
        sItem.transform.Find("Select").gameObject.SetActive(true);
        if (!sItem.ThisItemIsNull)
        {
            SetArticleInfo();
        }
    }

    /// <summary>
    /// Hides the pane and all markers first, then shows the first slot that is both selected and
    /// filled, so with no such slot the pane stays hidden.
    /// </summary>
    public void SetArticleInfo()
    {
        Article_Avatar.gameObject.SetActive(false);
        Article_Name.gameObject.SetActive(false);
        Article_Description.gameObject.SetActive(false);
        foreach (AritcleItem item in AllItem)
        {
            item.transform.Find("Select").gameObject.SetActive(false);
            if (item.isSelect && !item.ThisItemIsNull)
            {
                Article_Avatar.gameObject.SetActive(true);
                Article_Name.gameObject.SetActive(true);
                Article_Description.gameObject.SetActive(true);
                item.transform.Find("Select").gameObject.SetActive(true);
                Article_Avatar.sprite = item.AritcleImage.sprite;
                Article_Name.text = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)item.Type - 1].name;
                Article_Description.text = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)item.Type - 1].description;
                return;
            }
        }
    }

    /// <summary>
    /// Needs at least two entries in operateChara, and values show as current/max, so Life 80 and
    /// MaxLife 100 give 80/100.
    /// </summary>
    public void SetCharaInfo()
    {
        Chara1_Avatar.sprite = PlayerData.data.operateChara[0].Avatar;
        Chara1_life.text = PlayerData.data.operateChara[0].Life + "/" + PlayerData.data.operateChara[0].MaxLife;
        Chara1_Spirit.text = PlayerData.data.operateChara[0].Spirit + "/" + PlayerData.data.operateChara[0].MaxSpirit;

        Chara2_Avatar.sprite = PlayerData.data.operateChara[1].Avatar;
        Chara2_life.text = PlayerData.data.operateChara[1].Life + "/" + PlayerData.data.operateChara[1].MaxLife;
        Chara2_Spirit.text = PlayerData.data.operateChara[1].Spirit + "/" + PlayerData.data.operateChara[1].MaxSpirit;
    }
}
