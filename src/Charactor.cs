/*
 * Drives the player character. Update reads the WASD keys or the on-screen direction flags in
 * UIManager.manager and turns them into Rigidbody2D velocity and animator booleans, unless UI
 * state blocks input. When the character enters or leaves a trigger collider, the code sets the
 * sprite sorting order, fills the shared explore-button state in UIManager.manager and
 * GameData.data, starts scripted plots, or starts the EnterStairs coroutine, which moves the
 * character. For items without their own branch, a polling coroutine opens or closes the explore
 * button from an animator bool. IdleInfo also clears the UIManager direction flags, so the
 * on-screen buttons must be pressed again after any stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Charactor : MonoBehaviour
{
    /// <summary>
    /// Update does nothing while this is false; EnterStairs clears it for the length of the move
    /// and sets it back at the end.
    /// </summary>
    public bool IsOperate;//判断人物是否在操作
    [Header("CharactorData")]
    public CharactorType type;
    /// <summary>
    /// Horizontal speed in units per second; vertical moves use 70% of it, so 2 gives 1.4 up or
    /// down.
    /// </summary>
    public float MoveSpeed = 2f;
    private float VelocityX;
    private float VelocityY;
    /// <summary>
    /// When set, the next move in any direction sets MoveToGril1 (or MoveToGril2 for SirIsOnBrd) on
    /// the MonsterM animator and clears the flag, so each setting fires once.
    /// </summary>
    public bool SirIsOnMon;
    public bool SirIsOnBrd;
    /// <summary>
    /// Only AisleNotNot lets up and down moves change velocity; AisleNotRight makes a right move
    /// show the Blood object.
    /// </summary>
    public AisleStay aisleStay;


    private Animator ani;
    private Rigidbody2D rigid;
    /// <summary>
    /// Type of the item most recently entered; the polling coroutine picks the article from it, and
    /// OnTriggerExit2D compares against it.
    /// </summary>
    private ItemType TriggerType;



    /// <summary>
    /// The move and idle methods use these cached references, so they must not run before Start.
    /// </summary>
    void Start()
    {
        ani = transform.GetComponent<Animator>();
        rigid = transform.GetComponent<Rigidbody2D>();
    }


    // Update is called once per frame
    void Update()
    {
        // The character gets no input while it is not the operated one, while the UIManager define
        // flag is set, or while the first Option panel or the article panel is open. Returning
        // here leaves rigid.velocity as it was.
        if (!IsOperate || UIManager.manager.isDefine || UIManager.manager.Option[0].activeSelf||UIManager.manager.getAritcle.activeSelf)
        {
            return;
        }

        // Each key is checked on its own every frame. A held key re-applies velocity, and a
        // release calls IdleInfo, which zeros both axes, not just this one. Each Move method also
        // zeros the other axis. So with A and W held, W is handled last and gives (0, 1.4) for
        // MoveSpeed 2 in AisleNotNot. In any other aisle state W only changes the animator, and
        // (-2, 0) remains.
        if (Input.GetKey(KeyCode.A) || UIManager.manager.isLeft)
        {
            MoveLeftInfo();
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            IdleInfo();
            VelocityX = 0;

        }

        if (Input.GetKey(KeyCode.D) || UIManager.manager.isRight)
        {
            MoveRightInfo();
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            IdleInfo();
            VelocityX = 0;
        }

        if (Input.GetKey(KeyCode.W) || UIManager.manager.isUp)
        {
            MoveUpInfo();
        }
        else if (Input.GetKeyUp(KeyCode.W))
        {
            VelocityY = 0;
            IdleInfo();
        }

        if (Input.GetKey(KeyCode.S) || UIManager.manager.isDown)
        {
            MoveDownInfo();
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            VelocityY = 0;
            IdleInfo();
        }

    }


    /// <summary>
    /// Takes Up, Down, Left or Right; any other string returns without stopping the character.
    /// </summary>
    public void SetIdle(string Direction)
    {
        if (Direction == "Down" || Direction == "Up")
        {
            VelocityY = 0;

        }
        else if(Direction=="Left"|| Direction == "Right")
        {
            VelocityX = 0;
        }
        else
        {
            return;
        }
        IdleInfo();
    }

    /// <summary>
    /// The other direction bools are cleared before LeftMove is set, so only one move bool is true
    /// at a time; velocity becomes (-MoveSpeed, 0).
    /// </summary>
    public void MoveLeftInfo()
    {
        // GameObject.Find runs on every such move, so an object named ScenceManager must be in the
        // scene whenever this flag is set.
        if (SirIsOnMon)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril1", true);
            SirIsOnMon = false;
        }
        if (SirIsOnBrd)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril2", true);
            SirIsOnBrd = false;
        }
        ani.SetBool("Idle", false);
        ani.SetBool("DownMove", false);
        ani.SetBool("UpMove", false);
        ani.SetBool("RightMove", false);
        ani.SetBool("LeftMove", true);
        VelocityX = (MoveSpeed) * (-1);
        VelocityY = 0;
        rigid.velocity = new Vector2(VelocityX, VelocityY);
    }



    public void MoveRightInfo()
    {
        if (SirIsOnMon)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril1", true);
            SirIsOnMon = false;
        }
        if (SirIsOnBrd)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril2", true);
            SirIsOnBrd = false;
        }

        // In AisleNotRight, a right move activates Blood once; while it stays active, later moves
        // leave it alone. The character still moves right.
        if(aisleStay==AisleStay.AisleNotRight)
        {
            if (!GameObject.Find("ScenceManager").GetComponent<ScenceManager>().Blood.activeSelf)
            {
                GameObject.Find("ScenceManager").GetComponent<ScenceManager>().Blood.SetActive(true);
                Debug.Log("播放流血动画");
            }
        }

        ani.SetBool("Idle", false);
        ani.SetBool("DownMove", false);
        ani.SetBool("UpMove", false);
        ani.SetBool("LeftMove", false);
        ani.SetBool("RightMove", true);
        VelocityX = (MoveSpeed ) * 1;
        VelocityY = 0;
        rigid.velocity = new Vector2(VelocityX, VelocityY);
    }


    public void MoveUpInfo()
    {
        if (SirIsOnMon)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril1", true);
            SirIsOnMon = false;
        }
        if (SirIsOnBrd)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril2", true);
            SirIsOnBrd = false;
        }
        ani.SetBool("Idle", false);
        ani.SetBool("DownMove", false);
        ani.SetBool("RightMove", false);
        ani.SetBool("LeftMove", false);
        ani.SetBool("UpMove", true);
     
        // Velocity changes only in AisleNotNot; in any other state the animator shows UpMove while
        // the body keeps its current velocity.
        if (aisleStay == AisleStay.AisleNotNot)
        {
            
            VelocityY = (MoveSpeed) * 0.7f;
            VelocityX = 0;
            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }


    }

    public void MoveDownInfo()
    {
        if (SirIsOnMon)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril1", true);
            SirIsOnMon = false;
        }
        if (SirIsOnBrd)
        {
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().MonsterM.GetComponent<Animator>().SetBool("MoveToGril2", true);
            SirIsOnBrd = false;
        }
        ani.SetBool("Idle", false);
        ani.SetBool("UpMove", false);
       
        ani.SetBool("RightMove", false);
        ani.SetBool("LeftMove", false);
        ani.SetBool("DownMove", true);

        if (aisleStay == AisleStay.AisleNotNot)
        {
            
            // With MoveSpeed 2 this is -1.4.
            VelocityY = (MoveSpeed) * 0.7f*(-1);
            VelocityX = 0;

            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }

    }

    /// <summary>
    /// Stops the body and clears all four UIManager direction flags, so a stop from any source also
    /// releases held on-screen buttons until they are set again.
    /// </summary>
    public void IdleInfo()
    {
        VelocityX = 0;
        VelocityY = 0;
        rigid.velocity = Vector2.zero;
        UIManager.manager.isLeft = false;
        UIManager.manager.isRight = false;
        UIManager.manager.isUp = false;
        UIManager.manager.isDown = false;
        ani.SetBool("Idle", true);
        ani.SetBool("DownMove", false);
        ani.SetBool("UpMove", false);
        ani.SetBool("RightMove", false);
        ani.SetBool("LeftMove", false);
       



    }


    //触发器测试
    private void OnTriggerEnter2D(Collider2D other)
    {

       
     

        // Each tag sets a fixed sorting order: Trigger1 2, Trigger2 7, Trigger3 9, Trigger4 13,
        // Trigger5 11.
        if (other.tag == "Trigger1")
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        else if (other.tag == "Trigger2")
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
        }
        else if (other.tag == "Trigger3")
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 9;
        }
        else if (other.tag == "Trigger4")
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 13;
        }
        else if (other.tag == "Trigger5")
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 11;
        }

        // The interaction collider is a child object, and its parent decides the handling. An
        // Items component on the parent takes the item path; without one, an UncleNpc or GrilNpc
        // component is looked for.
        if (other.tag == "InteractionScope")
        {
            if (other.transform.parent.GetComponent<Items>() == null)
            {
                if (other.transform.parent.GetComponent<UncleNpc>())
                {
                    UIManager.manager.IsTalkWithNpc = true;
                    UIManager.manager.ItemIsUncle = true;
                    GameData.data.ExploreButtonIsOpen = true;
                    UIManager.manager.ExploreDescription = string.Empty;

                }
                else if (other.transform.parent.GetComponent<GrilNpc>())
                {
                    // The girl's scope plays the Talk plot and deactivates its own trigger object,
                    // so the plot starts only once.
                    PlotManager.manager.ShowPlot(PlotManager.Talk);
                    other.gameObject.SetActive(false);
                    return;

                }

            }
            else
            {
                Items OtherItem = other.transform.parent.GetComponent<Items>();
                // iType and TriggerType are set before the branches, so the coroutine and
                // OnTriggerExit2D can see which item was entered last.
                UIManager.manager.iType = OtherItem.type;
              




                TriggerType = OtherItem.type;

                // Uncle, GroDoor and Painting open the explore button at once; every other item
                // type waits on the polling coroutine.
                if (TriggerType == ItemType.uncle)
                {
                    UIManager.manager.IsTalkWithNpc = true;
                    GameData.data.ExploreButtonIsOpen = true;
                    UIManager.manager.ExploreDescription = OtherItem.ItemDescription;
                    UIManager.manager.ThisTriggerIsUncle = true;
                }
                else if(TriggerType==ItemType.GroDoor)
                {
                    GameData.data.ExploreButtonIsOpen = true;
                    UIManager.manager.ExploreDescription = OtherItem.ItemDescription;
                    UIManager.manager.ThisTriggerIsGroDoor = true;
                }
                else if (TriggerType == ItemType.Painting)
                {
                    GameData.data.ExploreButtonIsOpen = true;
                    UIManager.manager.ExploreDescription = OtherItem.ItemDescription;
                    UIManager.manager.ThisTriggerIsPainting = true;
                }
                else
                {
                    // Started by name so that OnTriggerExit2D can stop it by the same name.
                    StartCoroutine("SetExploreButtonStatus", OtherItem);
                }

                // This runs after whichever branch above was taken, so OpenDoor items both start
                // polling and hand their DoorAni to UIManager.
                if (TriggerType == ItemType.OpenDoor)
                {
                    UIManager.manager.doorAni = other.transform.parent.GetComponent<DoorAni>();
                }


            }
        }



        // Aisle colliders enable their aisle through AisleItem, and MonsterTrigger plays the
        // Monster plot on every entry. For Stairs, the parent's Items type chooses the
        // destination.
        if (other.tag == "Aisle")
        {
            other.GetComponent<AisleItem>().SetEnableAisle();
        }

        if (other.tag == "MonsterTrigger")
        {
            PlotManager.manager.ShowPlot(PlotManager.Monster);
        }

        if (other.tag == "Stairs")
        {
            Items MyItem = other.transform.parent.GetComponent<Items>();
            StartCoroutine(EnterStairs(MyItem));
        }


    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "InteractionScope")
        {
           
            // Leaving an item clears the shared UI state and the flags of the item left; polling
            // stops only when it is the most recent item entered (TriggerType).
            if (other.transform.parent.GetComponent<Items>() != null)
            {
                Items OtherItem = other.transform.parent.GetComponent<Items>();
                UIManager.manager.iType = ItemType.None;
                GameData.data.ExploreButtonIsOpen = false;
                UIManager.manager.IsTalkWithNpc = false;
                if (OtherItem.type == ItemType.uncle)
                {
                    UIManager.manager.IsTalkWithNpc = false;
                    UIManager.manager.ExploreDescription = string.Empty;
                    UIManager.manager.ThisTriggerIsUncle = false;
                }
                else if (OtherItem.type == ItemType.GroDoor)
                {
                    UIManager.manager.ExploreDescription = string.Empty;
                    UIManager.manager.ThisTriggerIsGroDoor = false;
                }
                else if (OtherItem.type == ItemType.Painting)
                {
                    UIManager.manager.ExploreDescription = string.Empty;
                    UIManager.manager.ThisTriggerIsPainting = false;
                }

                // Types are compared, not objects. Leaving any item of the same type as the last
                // one entered stops polling, even if it is a different item.
                if (TriggerType == OtherItem.type)
                {
                    StopCoroutine("SetExploreButtonStatus");
                }

            }
            else
            {
                // Leaving a scope without Items resets every explore flag, including ItemIsUncle,
                // which only the UncleNpc path sets.
                UIManager.manager.IsTalkWithNpc = false;
                GameData.data.ExploreButtonIsOpen = false;
                UIManager.manager.ExploreDescription = string.Empty;
                UIManager.manager.ThisTriggerIsUncle = false;
                UIManager.manager.ThisTriggerIsGroDoor = false;
                UIManager.manager.ThisTriggerIsPainting = false;
                UIManager.manager.ItemIsUncle = false;
            }


        }

    }

    /// <summary>
    /// Polls once per physics step until stopped. The article is chosen from TriggerType rather
    /// than OtherItem.type, so it follows the latest item entered. For example, inside a WorkTable
    /// scope, once the animator bool named by NeedAni is true, aType becomes Pliers and the button
    /// opens with the item's description.
    /// </summary>
    private IEnumerator SetExploreButtonStatus(Items OtherItem)
    {

        while (true)
        {
            if (ani.GetBool(OtherItem.NeedAni.ToString()))
            {
                if (!GameData.data.ExploreButtonIsOpen)
                {


                    if (TriggerType == ItemType.CounterIn)
                    {
                        UIManager.manager.aType = ArticleType.Adrenaline;
                    }
                    else if (TriggerType == ItemType.SafePositive)
                    {
                        UIManager.manager.aType = ArticleType.PropranololHydrochlorideTablets;
                    }
                    else if (TriggerType == ItemType.GroceryLibrary)
                    {
                        UIManager.manager.aType = ArticleType.SmallKey;
                    }
                    else if (TriggerType == ItemType.WorkTable)
                    {
                        UIManager.manager.aType = ArticleType.Pliers;
                    }
                    else if (TriggerType == ItemType.Gro2Cabinet)
                    {
                        UIManager.manager.aType = ArticleType.GroDoorKey;
                    }
                    else
                    {
                        UIManager.manager.aType = ArticleType.None;
                    }
                    GameData.data.ExploreButtonIsOpen = true;
                    UIManager.manager.ExploreDescription = OtherItem.ItemDescription;
                    

                }


            }
            else if (!ani.GetBool(OtherItem.NeedAni.ToString()) && !ani.GetBool("Idle") && GameData.data.ExploreButtonIsOpen)
            {

                GameData.data.ExploreButtonIsOpen = false;
                // All three branches set ArticleType.None.
                if (TriggerType == ItemType.CounterIn)
                {
                    UIManager.manager.aType = ArticleType.None;
                }
                else if (TriggerType == ItemType.clinic_counter)
                {
                    UIManager.manager.aType = ArticleType.None;
                }
                else
                {
                    UIManager.manager.aType = ArticleType.None;
                }


            }

            yield return new WaitForFixedUpdate();
        }



    }

    /// <summary>
    /// Control is frozen and the character stopped, then the coroutine waits 0.9 s. Stairs3 and
    /// stairs4 show a right walk, and after 0.2 s more the character is placed by item type.
    /// Control comes back about 1.1 s after entry.
    /// </summary>
    private IEnumerator EnterStairs(Items OtherItem)
    {
        UIManager.manager.OcclusionUpdate();
        IsOperate = false;

        IdleInfo();

        yield return new WaitForSeconds(0.9f);
        if(OtherItem.type==ItemType.stairs4|| OtherItem.type == ItemType.stairs3)
        {
            ani.SetBool("RightMove", true);
        }
        yield return new WaitForSeconds(0.2f);
        //传到下层
        if (OtherItem.type == ItemType.stairs1)
        {
            transform.position = new Vector3(98.8f, 6.63f, 0f);
            // Going down multiplies scale by 0.8 and stairs2 divides by 0.8, so one trip down and
            // back restores the size apart from float rounding: 2 becomes 1.6, then 2 again.
            transform.localScale *= 0.8f;
        }

        //传到上层
        else if (OtherItem.type == ItemType.stairs2)
        {
            transform.position = new Vector3(13f, 5f, 0f);
            transform.localScale /= 0.8f;
        }
        else if (OtherItem.type == ItemType.stairs3)
        {
            transform.position = new Vector3(-6.07f, -3.49f, 0f);
            ani.SetBool("RightMove", false);
            ani.SetBool("Idle", true);
        }
        else if (OtherItem.type == ItemType.stairs4)
        {
            transform.position = new Vector3(24.03f, -2.2f, 0f);
            ani.SetBool("RightMove", false);
            ani.SetBool("Idle", true);
        }
        else if (OtherItem.type == ItemType.MountainPoint)
        {
            transform.position = GameObject.Find("ScenceManager").GetComponent<ScenceManager>().RoofStart.transform.position;
            // MountainPoint and RoofPoint set an absolute scale (1 or 2) instead of multiplying.
            // MountainPoint also sets SirIsOnBrd, so the next move sets MoveToGril2 on the
            // monster.
            transform.localScale = new Vector3(1, 1, 1);
            SirIsOnBrd = true;
            this.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;

        }
        else if (OtherItem.type == ItemType.RoofPoint)
        {
            transform.position = GameObject.Find("ScenceManager").GetComponent<ScenceManager>().SecondFloorStart.transform.position;
            PlotManager.manager.ShowPlot(PlotManager.TalkSecond);
            transform.localScale = new Vector3(2, 2, 1);
        }
        else if (OtherItem.type == ItemType.GroDoor)
        {

            // GroDoor does not move this character. It activates SirNpcP, makes it GameManager's
            // charactor and hides OperationButton.
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().SirNpcP.SetActive(true);
            GameManager.manager.charactor = GameObject.Find("ScenceManager").GetComponent<ScenceManager>().SirNpcP;
            UIManager.manager.OperationButton.SetActive(false);
        }
        else if(OtherItem.type == ItemType.GroDoor2)
        {
            transform.position = GameObject.Find("ScenceManager").GetComponent<ScenceManager>().GroStart.transform.position;
        }


        // Set for every item type, including GroDoor.
        IsOperate = true;
        yield return null;

    }
}
