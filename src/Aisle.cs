/*
 * Runs a corridor event sequence. Each AisleItem child reports its number through EnableAisle,
 * which checks it against per-trigger flags. Trigger 2 arms triggers 0–2 and shows the painting
 * and blood scenes. Trigger 0 swaps in the blood scare, trigger 1 reddens the screen and loops
 * laughter, and trigger 3 disarms everything and sends the character to the bridge. Every move
 * goes through JumpTargetPosition, which hides the teleport behind the Occlusion overlay.
 * ExplorePainting reuses it after swapping the character's sprite for SirNpc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aisle : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by trigger number 0–3 in EnableAisle, so it needs at least four entries in
    /// that order.
    /// </summary>
    public AisleItem[] aisleItem;
    public GameObject Node2Position;
    public GameObject Node0Position;
    public GameObject Blood;                                //血液场景
    public GameObject Blood1;                              //血液发生小惊吓！（异变惊吓）
    public GameObject Painting;                            //壁画场景
    public GameObject SirNpc;                              //Sir可移动Npc
    void Start()
    {
        Blood.SetActive(false);
        Blood1.SetActive(false);
        Painting.SetActive(false);
    }

    
    void Update()
    {
        
    }

    /// <summary>
    /// Num comes from AisleItem.AisleNum. Triggers 0, 1 and 3 act only while their own
    /// AisleIsEnable flag is set. Trigger 2 sets the flags of 0–2 but not 3.
    /// </summary>
    public void EnableAisle(int Num)
    {
        if (Num == 0 && aisleItem[0].AisleIsEnable)
        {
            Blood.SetActive(false);
            Blood1.SetActive(true);
            Debug.Log("出现血迹");
        }
        else if (Num == 3 && aisleItem[3].AisleIsEnable)
        {
            // Clears every flag, but trigger 2 tests Blood1 rather than its own flag, so this does
            // not block it.
            foreach(var a in aisleItem)
            {
                a.AisleIsEnable = false;
            }
            SoundBase.sound.StopLoopLaughter();
            GameManager.manager.charactor.GetComponent<Charactor>().aisleStay = AisleStay.normal;
            // The bridge start position is read here, before the coroutine starts waiting.
            StartCoroutine(JumpTargetPosition(GameObject.Find("ScenceManager").GetComponent<ScenceManager>().BridgeStart.transform.position));
            Debug.Log("跳至桥场景");
        }
        else if(Num == 1 && aisleItem[1].AisleIsEnable)
        {
            UIManager.manager.Occlusion.SetActive(true);
            UIManager.manager.Occlusion.GetComponent<Occlusion>().Aisle1ColorIE();
            SoundBase.sound.PlayLoopLaughter();
            Debug.Log("屏幕变红,循环播放笑声。");
        }
        else if (Num == 2 && !Blood1.activeSelf)
        {
            aisleItem[2].AisleIsEnable = true;
            aisleItem[1].AisleIsEnable = true;
            aisleItem[0].AisleIsEnable = true;
            Painting.SetActive(true);
            Blood.SetActive(true);
            Blood1.SetActive(false);
            Debug.Log("显示壁画");
            Debug.Log("显示壁画和血液");
        }
    }
    public void ExplorePainting()
    {
        StartCoroutine(ExplorePaintingIE());
    }

    /// <summary>
    /// Hides the character's sprite and puts SirNpc in its place. After 2 seconds it jumps to
    /// Node2Position, where the hidden sprite makes JumpTargetPosition swap them back.
    /// </summary>
    IEnumerator ExplorePaintingIE()
    {
        GameManager.manager.charactor.GetComponent<SpriteRenderer>().enabled = false;
        SirNpc.SetActive(true);
        SirNpc.transform.position = GameManager.manager.charactor.transform.position;
        yield return new WaitForSeconds(2f);
        StartCoroutine(JumpTargetPosition(Node2Position.transform.position));
        yield return null;
    }

    /// <summary>
    /// Shows the overlay, moves the character 1 s later while it is covered, hides the overlay,
    /// then idles 0.5 s.
    /// </summary>
    IEnumerator JumpTargetPosition(Vector3 TargetPosition)
    {
        UIManager.manager.Occlusion.SetActive(true);
        UIManager.manager.Occlusion.GetComponent<Occlusion>().ShowOcclusionPlot();
        yield return new WaitForSeconds(1f);
        GameManager.manager.charactor.transform.position = TargetPosition;
        // Only the painting path disables the sprite, so the bridge jump leaves SirNpc and the
        // sprite untouched.
        if (!GameManager.manager.charactor.GetComponent<SpriteRenderer>().enabled)
        {
            GameManager.manager.charactor.GetComponent<SpriteRenderer>().enabled = true;
            SirNpc.SetActive(false);
        }
        UIManager.manager.Occlusion.GetComponent<Occlusion>().HideOcclusionInfo();
        yield return new WaitForSeconds(0.5f);
        yield return null;
    }

    /// <summary>
    /// Marks the character's aisle state as AisleNotRight; trigger 3 resets it to normal.
    /// </summary>
    private void SetAisleStay()
    {
        GameManager.manager.charactor.GetComponent<Charactor>().aisleStay = AisleStay.AisleNotRight;
    }
}
