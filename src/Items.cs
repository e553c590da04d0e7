/*
 * On Start, a scene item copies the description of the first ItemInfo in GameData's itemInfos
 * whose type matches its own; eating items skip this and keep their own text.
 */
using UnityEngine;

public class Items : MonoBehaviour {

    public ItemType type;
    public string ItemDescription;
    public CharactorAniType NeedAni;

    private void Start()
    {
        if(type != ItemType.eating)
        getItemInfoByType();
    }

    private void Update()
    {

    }

    private void getItemInfoByType()
    {
        foreach(ItemInfo iif in GameData.data.itemInfos.itemInfo)
        {
            if(iif.type == this.type)
            {
                this.ItemDescription = iif.description;
                break;
            }
        }
    }
}
