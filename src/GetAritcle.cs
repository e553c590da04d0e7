/*
 * Shows a pickup panel for one item type and, when the player confirms, hands that type to
 * GameManager and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAritcle : MonoBehaviour {

    public Image Avatar;
    public Text Label;
    public Text Info;

    ArticleType Atype;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run before GetAritcleButton, which sends the type stored here, and the table index is
    /// the enum value minus one.
    /// </summary>
    public void SetAritcleInfo(ArticleType aType)
    {
        gameObject.SetActive(true);
        Atype = aType;
        Avatar.sprite = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)aType - 1].Avatar;
        Label.text = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)aType - 1].name;
        Info.text = GameData.data.AritcleItemInfos.aritcleItemInfo[(int)aType - 1].description;
    }

    public void GetAritcleButton()
    {
        GameManager.manager.GetAritcle(Atype);
        gameObject.SetActive(false);
    }
}
