/*
 * Holds the player roster as a scene singleton; Awake publishes the instance in data.
 * SetNowOperateCharaInfo copies two template entries into operateChara, and the Add methods change
 * life or spirit of one of those two entries. Those methods clamp the value between 0 and its
 * maximum. MyArticle is static, so it is shared by every instance and outlives any one of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData data;

    /// <summary>
    /// Template values per character type; SetNowOperateCharaInfo copies them, so edits to
    /// operateChara leave these entries unchanged.
    /// </summary>
    public PlayerInfo[] playDefaultInfo;

    public PlayerInfo[] operateChara;

   



    public static List<ArticleType> MyArticle = new List<ArticleType>();
    private void Awake()
    {
        data = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    //设置初始化生命值以及精神值
   public void SetNowOperateCharaInfo(int CharaNum1, int CharaNum2)
    {
        // CharaNum1 and CharaNum2 index playDefaultInfo; equal values give two independent copies
        // of the same template.
        operateChara = new PlayerInfo[2];
        operateChara[0] = playDefaultInfo[CharaNum1].Copy();
        operateChara[1] = playDefaultInfo[CharaNum2].Copy();
    }


    //给某个角色加血
    public void AddCharaLife(int CharaNum, int life)
    {
        // CharaNum must be 0 or 1. With Life 8 and MaxLife 10, adding 5 gives 13, clamped to 10,
        // and adding -20 gives -12, clamped to 0.
        operateChara[CharaNum].Life += life;
        if (operateChara[CharaNum].Life > operateChara[CharaNum].MaxLife)
        {
            operateChara[CharaNum].Life = operateChara[CharaNum].MaxLife;
        }
        else if (operateChara[CharaNum].Life < 0)
        {
            operateChara[CharaNum].Life = 0;
        }
    }


    //给某个角色加精神值
    public void AddCharaSpirit(int CharaNum, int Spirit)
    {
        operateChara[CharaNum].Spirit += Spirit;
        if (operateChara[CharaNum].Spirit > operateChara[CharaNum].MaxSpirit)
        {
            operateChara[CharaNum].Spirit = operateChara[CharaNum].MaxSpirit;
        }
        else if (operateChara[CharaNum].Spirit < 0)
        {
            operateChara[CharaNum].Spirit = 0;
        }

    }
}

[System.Serializable]
public class PlayerInfo
{
    public CharactorType cType;//角色类型
    public Sprite Avatar;
    public int Life;
    public int MaxLife;
    public int Spirit;
    public int MaxSpirit;

    public PlayerInfo Copy()
    {
        // MemberwiseClone makes a shallow copy: the int and enum fields are duplicated, while
        // Avatar still refers to the same Sprite.
        return (PlayerInfo)MemberwiseClone();
    }
}
