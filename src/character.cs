/*
 * Drives the player in a scrolling platform game. Each frame, Update reads the keys, writes the
 * Rigidbody2D velocity directly, shifts mainPanel by the player's horizontal displacement and
 * handles item pickup with L. Start seeds the scene once: it rolls which child Items under itemArr
 * survive and what each does by its index, assigns careers under careerList and configures
 * finalItem. Trigger and collision callbacks fill shared fields (isInItem, itemGO, isInRigidBody,
 * isShowText, txtTips) that Update reads on later frames. They also switch music, lower vSpeedMax
 * at stage lines and load the Ending scene, while cross-run counters and the hobby flags that
 * decide career outcomes live in static GameData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Most Inspector references are null-checked where used, but playerTrans, bgmPlayer, txtTips,
/// careerList, itemArr, finalItem and tipsAniController are used without checks, so they must be
/// assigned in the scene.
/// </summary>
public class character : MonoBehaviour
{
    //蛋疼的动画
    public SkeletonGraphic aniPlayer;
    public Transform playerTrans;
    public Rigidbody2D playerMoveControll;
    public AudioSource bgmPlayer;
    public Animator tipsAniController;
    public GameObject careerList;
    private int force = 10;
    private int jumpForce = 100;
    /// <summary>
    /// Seconds of held Space during which the player keeps rising; once lastJumpTime reaches this,
    /// Update switches the vertical speed to downSpeed.
    /// </summary>
    private float jumpTime = 0.5f;
    /// <summary>
    /// Horizontal speed applied while A or D is held; velocity is written directly each frame, so
    /// this is the exact speed, not a limit reached by acceleration.
    /// </summary>
    private float hSpeedMax = 50;
    /// <summary>
    /// Upward speed at the start of a jump, fading to zero over jumpTime; item, career, stage and
    /// final-item effects add to or subtract from it with no clamping anywhere in this class.
    /// </summary>
    private float vSpeedMax = 50;
    /// <summary>
    /// Vertical speed whenever the player is not in the rising phase of a jump; negative means
    /// downward.
    /// </summary>
    private float downSpeed = -50;
    public float panelMovePixel = 0.1f;
    private int itemCount = 10;
    /// <summary>
    /// Reset to false at the top of every Update and set by any movement or jump key, so it
    /// reflects only the latest frame's input; the animation Complete handler and
    /// OnCollisionEnter2D read it to choose idle or run.
    /// </summary>
    private bool isKeyDown = false;
    /// <summary>
    /// Index boundaries into itemArr's children: indices below 10 use the first table, 10 to 18 the
    /// second (same contents), and 19 onwards the later table.
    /// </summary>
    private int shaonianItemCount = 10;
    private int qingnianItemCount = 19;
    private int zhongnianItemCount = 24;
    /// <summary>
    /// Seconds of ascent used so far; a Space press resets it to 0 only when isCanJumpingAgain
    /// allows, otherwise the next press cannot refill the jump.
    /// </summary>
    private float lastJumpTime = 0f;

    /// <summary>
    /// True while touching any 2D collider (set on enter and stay, cleared on exit); a Space press
    /// only counts as a jump press while it is true.
    /// </summary>
    private bool isInRigidBody;
    public Transform mainPanel;
    /// <summary>
    /// Player x at the last horizontal update; the difference to the current x is how far mainPanel
    /// is shifted the other way.
    /// </summary>
    public float charLastX;

    //游戏左边进度条用
    private float beginLeftBarX;
    public Transform leftBar;
    public Text txtTips;
    /// <summary>
    /// Pushed to the tip Animator's "isShow" bool every frame; set whenever a tip is written,
    /// cleared when leaving an item or a stage line trigger.
    /// </summary>
    private bool isShowText;
    /// <summary>
    /// Set together with itemGO by OnTriggerEnter2D for the item currently overlapped; Update uses
    /// both when L is pressed.
    /// </summary>
    private bool isInItem;
    private GameObject itemGO;

    /// <summary>
    /// Set in Update whenever y is unchanged from the previous frame (resting, or at the exact top
    /// of an arc) and cleared on the first frame Space is held, so one ascent restart is granted
    /// per such moment.
    /// </summary>
    private bool isCanJumpingAgain = true;
    private float characterLastY;
    /// <summary>
    /// Time accumulated by rejected Space presses; reset to 0 when a press is accepted.
    /// </summary>
    private float lastjumpTimeKeyDown;
    public Item finalItem;
    public Image itemBox;
    public GameObject itemArr;
    
    // Use this for initialization
    void Start()
    {
        GameData.initSkill();
        if (aniPlayer != null)
        {
            
            // When a looping run or idle cycle finishes and no movement key was held in the latest
            // Update, switch to idle, so running stops at the end of a cycle rather than at the
            // instant of key release.
            aniPlayer.AnimationState.Complete += delegate (Spine.TrackEntry trackEntry)
            {
                if (trackEntry.Animation.Name == "ani_run" || trackEntry.Animation.Name == "ani_idle")
                {
                    if (!isKeyDown)
                        PlayAnim("ani_idle");
                }
            };
        }

        if (playerTrans != null)
        {
            // Baseline for the first mainPanel shift; without it the first A or D frame would
            // shift the panel by the player's whole x.
            charLastX = playerTrans.position.x;
        }

        //左边进度条
        if (leftBar != null)
        {
            beginLeftBarX = leftBar.position.x;
        }


        // Decides which items exist and what they do once per scene load; the result differs on
        // every load.
        CreateRandomData();
        //最终的道具
        finalItem.itemDes = "你将自由选择任何你要的人生起点";
        finalItem.itemName = "赢在起跑线";
        // itemFunc 9999 routes this item's pickup to the branch that rewrites all remaining items;
        // that branch writes no tip of its own, so the approach texts set here are what the player
        // reads.
        finalItem.itemFunc = 9999;
        finalItem.realItemDes = "你将自由选择任何你要的人生起点";
        finalItem.itemName = "赢在起跑线";


        //修改音乐
        AudioClip newAudio = Resources.Load<AudioClip>("Music/shaonian");
        // Stop before swapping the clip; the same stop, swap and play sequence is repeated at each
        // stage line trigger.
        if (bgmPlayer.isPlaying)
        { bgmPlayer.Stop(); }
        bgmPlayer.clip = newAudio;
        bgmPlayer.Play();


        // Each career item is rolled independently; with RandomRange giving 0 to 99, teacher
        // covers 0 to 20 (21 values), banker, athlete and idol 20 values each, and painter the
        // remaining 81 to 99 (19 values).
        Item[] allCareerList = careerList.GetComponentsInChildren<Item>();
        for (int i = 0; i < allCareerList.Length; i++)
        {
            int itemRandom = this.RandomRange();
            if (itemRandom <= 20)
            {
                allCareerList[i].itemDes = "你将成为老师";
                allCareerList[i].itemName = "老师";
                allCareerList[i].itemFunc = 13;//老师
                allCareerList[i].realItemDes = "你将成为老师";
                allCareerList[i].itemName = "老师";
                continue;
            }
            if (itemRandom <= 40)
            {
                allCareerList[i].itemDes = "你将成为银行家";
                allCareerList[i].itemName = "银行家";
                allCareerList[i].itemFunc = 14;//银行家
                allCareerList[i].realItemDes = "你将成为银行家";
                allCareerList[i].itemName = "银行家";
                continue;
            }
            if (itemRandom <= 60)
            {
                allCareerList[i].itemDes = "你将成为运动员";
                allCareerList[i].itemName = "运动员";
                allCareerList[i].itemFunc = 15;//运动员
                allCareerList[i].realItemDes = "你将成为运动员";
                allCareerList[i].itemName = "运动员";
                continue;
            }
            if (itemRandom <= 80)
            {
                allCareerList[i].itemDes = "你将成为偶像";
                allCareerList[i].itemName = "偶像";
                allCareerList[i].itemFunc = 16;//偶像
                allCareerList[i].realItemDes = "你将成为偶像";
                allCareerList[i].itemName = "偶像";
                continue;
            }
            else
            {
                allCareerList[i].itemDes = "你将成为画家";
                allCareerList[i].itemName = "画家";
                allCareerList[i].itemFunc = 17;//画家
                allCareerList[i].realItemDes = "你将成为画家";
                allCareerList[i].itemName = "画家";
            }
        }


        // Seeds the per-frame y comparison so the first Update can decide whether the player is
        // resting.
        characterLastY = playerTrans.position.y;
    }

    //生成随机道具
    private void CreateRandomData()
    {
       
        // Destroy takes effect at the end of the frame, so every child is still visited and i
        // counts destroyed items too; an item's table therefore depends on its position among
        // itemArr's children, not on how many survived.
        Item[] allItemArr = itemArr.GetComponentsInChildren<Item>();
        for (int i = 0; i < allItemArr.Length; i++)
        {
            // Rolls 0 to 49 remove the item and 50 to 99 keep it, an even split.
            if (RandomRange() < 50)
            {
                Destroy(allItemArr[i].gameObject);
            }
            //50%的概率可能会有道具显示
            else
            {
                // A second independent roll picks the effect; the approach prompt shows itemName
                // and itemDes, while realItemName and realItemDes only appear in the pickup text,
                // so an item's effect is revealed only once taken.
                int itemRandom = this.RandomRange();
                //少年时期有好事儿
                if (i < shaonianItemCount)
                {
                    // Early table: 0 to 20 gives 1, 21 to 40 gives 2, 41 to 60 gives 10, only 61
                    // and 62 give 3, 63 to 80 gives 11, 81 to 90 gives 12, and 91 to 99 gives 4;
                    // the <= 100 test always matches because the roll never exceeds 99.
                    if (itemRandom <= 20)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 1;//游戏能力有加成
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你将跳的更高";
                        allItemArr[i].realItemName = "热爱体育";
                        continue;
                    }
                    if (itemRandom <= 40)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 2;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "热爱文学";
                        continue;
                    }
                    if (itemRandom <= 60)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 10;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "喜欢唱歌";
                        continue;
                    }
                    if (itemRandom <= 62)
                    {
                        allItemArr[i].itemDes = "？？?";
                        allItemArr[i].itemFunc = 3;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你将无所畏惧";
                        allItemArr[i].realItemName = "调整心态";
                        continue;
                    }
                    if (itemRandom <= 80)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 11;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "喜欢画漫画";
                        continue;
                    }
                    if (itemRandom <= 90)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 12;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "对数字敏感";
                        continue;
                    }
                    if (itemRandom <= 100)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 4;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你身体变差了";
                        allItemArr[i].realItemName = "不爱运动";
                        continue;
                    }
                }
                else if (i < qingnianItemCount)
                {
                    // Same thresholds and effects as the first table, applied to indices 10 to 18.
                    if (itemRandom <= 20)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 1;//游戏能力有加成
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你将跳的更高";
                        allItemArr[i].realItemName = "热爱体育";
                        continue;
                    }
                    if (itemRandom <= 40)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 2;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "热爱文学";
                        continue;
                    }
                    if (itemRandom <= 60)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 10;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "喜欢唱歌";
                        continue;
                    }
                    if (itemRandom <= 62)
                    {
                        allItemArr[i].itemDes = "？？?";
                        allItemArr[i].itemFunc = 3;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你将无所畏惧";
                        allItemArr[i].realItemName = "调整心态";
                        continue;
                    }
                    if (itemRandom <= 80)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 11;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "喜欢画漫画";
                        continue;
                    }
                    if (itemRandom <= 90)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 12;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你也不知道有什么用,但就是喜欢";
                        allItemArr[i].realItemName = "对数字敏感";
                        continue;
                    }
                    if (itemRandom <= 100)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 4;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你身体变差了";
                        allItemArr[i].realItemName = "不爱运动";
                        continue;
                    }
                }
                else
                {
                    // The later table leans toward penalties: 0 to 10 gives 3 (11 values), 11 to
                    // 50 gives 4 (40 values), 51 to 80 gives 5, 81 to 90 gives 6 and 91 to 99
                    // gives 7.
                    if (itemRandom <= 10)
                    {
                        allItemArr[i].itemDes = "？？?";
                        allItemArr[i].itemFunc = 3;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你将无所畏惧";
                        allItemArr[i].realItemName = "调整心态";
                        continue;
                    }
                    if (itemRandom <= 50)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 4;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你身体变差了";
                        allItemArr[i].realItemName = "不爱运动";
                        continue;
                    }
                    if (itemRandom <= 80)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 5;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你会一直这样下去";
                        allItemArr[i].realItemName = "平凡是福";
                        continue;
                    }
                    if (itemRandom <= 90)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 6;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你变得不那么积极";
                        allItemArr[i].realItemName = "感情不顺";
                        continue;
                    }
                    if (itemRandom <= 100)
                    {
                        allItemArr[i].itemDes = "？？？";
                        allItemArr[i].itemFunc = 7;
                        allItemArr[i].itemName = "？？？";

                        allItemArr[i].realItemDes = "你感觉一切都不是那么顺利";
                        allItemArr[i].realItemName = "老好人";
                        continue;
                    }
                }
            }
        }
    }

    //设定初始武力值
    private void setDefaultDataFirst()
    {
        // Overwrites every movement stat, so earlier bonuses and the raised 200 speeds are lost;
        // the values differ from the field initializers, for example hSpeedMax 40 instead of 50
        // and downSpeed -80 instead of -50.
        force = 10;
        jumpForce = 100;
        jumpTime = 0.5f;
        hSpeedMax = 40;
        vSpeedMax = 40;
        downSpeed = -80;
    }


    // Update is called once per frame
    void Update()
    {
        // Both speeds start at 0 each frame, so with no key held the horizontal velocity is zero
        // and the vertical one falls through to downSpeed below.
        isKeyDown = false;
        float shSpeed = 0;
        float svSpeed = 0;

        frame = 0;
        // Exact float equality: y counts as resting only when it did not change at all since the
        // previous frame.
        if (playerTrans.position.y == characterLastY)
        {
            isCanJumpingAgain = true;
        }

        characterLastY = playerTrans.position.y;
        //靠movetransform移动角色body
        if (Input.GetKey(KeyCode.A))
        {
            if (playerMoveControll != null)
            {
                // Moving left is unlocked only after each of the three endings has been reached at
                // least once; the counters are static GameData fields, so they persist across
                // scene loads within the same run of the program.
                if (GameData.finishEnd1Count > 0 && GameData.finishEnd2Count > 0 && GameData.finishEnd3Count > 0)
                {
                    shSpeed = -hSpeedMax;
                    if (mainPanel != null)
                    {
                        // The panel moves opposite to the player's x change since charLastX; for
                        // example, a player at 4.0 with charLastX 3.2 moves a panel at x 10 to
                        // 9.2. Velocity is set later in this frame, so the shift reflects movement
                        // from earlier frames.
                        mainPanel.position = new Vector3(mainPanel.position.x - (playerTrans.position.x - charLastX), mainPanel.position.y, mainPanel.position.z);
                    }
                }
                else
                {
                    txtTips.text = "人生没有回头路";
                    isShowText = true;
                }

                // Updated even when left movement is refused, so the next shift only covers
                // displacement since this frame.
                charLastX = playerTrans.position.x;
            }
            isKeyDown = true;

        }

        // Holding L, I, F and E together raises both speeds to 200; setDefaultDataFirst and the
        // later stat effects change them again.
        if (Input.GetKey(KeyCode.L) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.F) && Input.GetKey(KeyCode.E))
        {
            vSpeedMax = 200;
            hSpeedMax = 200;
        }

        if (Input.GetKey(KeyCode.S))
        {
            isKeyDown = true;
        }

        if (Input.GetKey(KeyCode.D))
        {
            if (playerMoveControll != null)
            {
                if (mainPanel != null)
                {
                    mainPanel.position = new Vector3(mainPanel.position.x - (playerTrans.position.x - charLastX), mainPanel.position.y, mainPanel.position.z);
                }
                charLastX = playerTrans.position.x;
                shSpeed = hSpeedMax;
            }
            isKeyDown = true;

        }


        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (isInRigidBody)
            {
                // The press is accepted when this frame's delta plus the time stored from rejected
                // presses exceeds 0.01 s; a rejected press adds its delta, so a later press
                // passes.
                if (Time.deltaTime + lastjumpTimeKeyDown > 0.01f)
                {
                    lastjumpTimeKeyDown = 0f;
                    // Restarting the ascent only when isCanJumpingAgain holds stops repeated
                    // presses in mid-air from refilling the jump, though the press still plays the
                    // jump animation.
                    if (isCanJumpingAgain)
                    {
                        lastJumpTime = 0f;
                    }

                    isKeyDown = true;
                    PlayAnim("ani_jump_full");


                }
                else
                {
                    lastjumpTimeKeyDown = lastjumpTimeKeyDown + Time.deltaTime;
                }
            }
        }


        //实现长按按键变高
        if (Input.GetKey(KeyCode.Space))
        {

            if (isCanJumpingAgain)
            {
                isCanJumpingAgain = false;
            }

            if (playerMoveControll != null)
            {
                // Rising lasts while the used time plus this frame stays under jumpTime; with
                // jumpTime 0.5 and 0.02 s frames, about 24 frames rise, then downSpeed applies
                // even if Space stays held.
                if ((Time.deltaTime + lastJumpTime) < jumpTime)
                {
                    // The upward speed is vSpeedMax times the remaining fraction of jumpTime: with
                    // vSpeedMax 50 and 0.25 s of 0.5 s held, this is 50 * 0.5 = 25.
                    svSpeed = vSpeedMax * (1 - ((Time.deltaTime + lastJumpTime) / jumpTime));
                    lastJumpTime = lastJumpTime + Time.deltaTime;
                }
                else
                {
                    if (playerMoveControll != null)
                    {
                        svSpeed = downSpeed;
                    }
                }
            }
            isKeyDown = true;
        }

        // isShowText from earlier callbacks and this Update reaches the Animator here, before the
        // pickup code below sets it, so a pickup's tip appears from the next frame.
        tipsAniController.SetBool("isShow", isShowText);

        // Releasing Space drops straight to downSpeed, which cuts a jump short with no coasting
        // phase.
        if (Input.GetKey(KeyCode.Space))
        {

        }
        else
        {
            if (playerMoveControll != null)
            {
                svSpeed = downSpeed;
            }
        }

        //按键的事件触发
        if (playerMoveControll != null)
        {
            // Assigning velocity replaces whatever the physics step left from the previous frame;
            // with A and D both held, D's speed wins because it is written last.
            playerMoveControll.velocity = new Vector2(shSpeed, svSpeed);
        }

        // Facing is set by Y rotation only on the press frame; the else-if chain lets only one of
        // A, S and D restart the run animation per frame, with A first.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (playerTrans != null)
            {
                playerTrans.eulerAngles = new Vector3(0, 180f, 0);
            }
            isKeyDown = true;
            PlayAnim("ani_run");
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            isKeyDown = true;
            PlayAnim("ani_run");
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            if (playerTrans != null)
            {
                playerTrans.eulerAngles = new Vector3(0, 0, 0);
            }
            isKeyDown = true;
            PlayAnim("ani_run");
        }

        //拾取道具
        if (Input.GetKeyDown(KeyCode.L) && isInItem)
        {

            Image img = itemGO.GetComponent<Image>();
            // The item box shows the taken item's sprite, which needs an Image on the item object.
            itemBox.sprite = img.sprite;
            //获取道具属性
            Item item = itemGO.GetComponent<Item>();
            // Hobby cases (1, 2, 10, 11, 12) set GameData flags that career cases 13 to 17 read,
            // so the order of pickups decides career outcomes.
            switch (item.itemFunc)
            {
                case 1:
                    vSpeedMax += 5;
                    GameData.isLikeSporting = true;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 2:
                    GameData.isLikeReading = true;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 3:
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 4:
                    // Clears the sporting flag, resets all stats, then lowers vSpeedMax; for
                    // example, 55 after a sports item becomes 40 - 10 = 30.
                    GameData.isLikeSporting = false;
                    setDefaultDataFirst();
                    vSpeedMax -= 10;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 5:
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 6:
                    // Together these lower vSpeedMax by 10.
                    vSpeedMax -= 5;
                    vSpeedMax -= 5;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 7:
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 10:
                    GameData.isLikeSinging = true;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 11:
                    GameData.isLikeDrawing = true;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 12:
                    GameData.isLikeMath = true;
                    txtTips.text = "获得\"" + item.realItemName + "\n" + item.realItemDes;
                    break;
                case 13://老师
                    // The first true flag in the order math, reading, drawing, singing, sporting
                    // decides the text; any of them gives +10 and none gives -15.
                    if (GameData.isLikeMath)
                    {
                        txtTips.text = "你数学很好,所以在老师行业做的很顺利";
                        vSpeedMax += 10;
                    }
                    else if (GameData.isLikeReading)
                    {
                        txtTips.text = "自小喜欢文学的你，成为了一个好的语文老师";
                        vSpeedMax += 10;
                    }
                    else if (GameData.isLikeDrawing)
                    {
                        txtTips.text = "你是大触，胜任美术老师游刃有余";
                        vSpeedMax += 10;
                    }
                    else if (GameData.isLikeSinging)
                    {
                        txtTips.text = "你的学生都被你的歌声迷倒";
                        vSpeedMax += 10;
                    }
                    else if (GameData.isLikeSporting)
                    {
                        txtTips.text = "你成为体校的老师,成绩斐然";
                        vSpeedMax += 10;
                    }
                    else
                    {
                        txtTips.text = "尽管有了稳定的工作\n但是一无所长的你并不顺利";
                        vSpeedMax -= 15;
                    }
                    isShowText = true;
                    break;
                case 14://银行家
                    // Each remaining career checks one flag: a matching hobby gives +20, otherwise
                    // -20.
                    if (GameData.isLikeMath)
                    {
                        txtTips.text = "你数学很好,业绩蒸蒸日上";
                        vSpeedMax += 20;
                    }
                    else
                    {
                        txtTips.text = "你的数学一团糟\n你受尽了同事的白眼和老板的责骂";
                        vSpeedMax -= 20;
                    }
                    isShowText = true;
                    break;
                case 15://运动员
                    if (GameData.isLikeSporting)
                    {
                        txtTips.text = "你成为了明星运动员，人生顺利";
                        vSpeedMax += 20;
                    }
                    else
                    {
                        txtTips.text = "因为以前不爱运动\n你连温饱都成了问题";
                        vSpeedMax -= 20;
                    }
                    isShowText = true;
                    break;
                case 16://偶像
                    if (GameData.isLikeSinging)
                    {
                        txtTips.text = "你在人生娱乐公司成为了最受追捧的歌手";
                        vSpeedMax += 20;
                    }
                    else
                    {
                        txtTips.text = "唱歌太难听\n在各种网络暴力下你举步维艰";
                        vSpeedMax -= 20;
                    }
                    isShowText = true;
                    break;
                case 17://画家
                    if (GameData.isLikeDrawing)
                    {
                        txtTips.text = "你成为了读者天天催更的知名漫画家";
                        vSpeedMax += 20;
                    }
                    else
                    {
                        txtTips.text = "你的漫画第一话就被强制叫停\n收入没了来源";
                        vSpeedMax -= 20;
                    }
                    isShowText = true;
                    break;
                //最终道具
                //查询道具最终作用
                case 9999:
                    // Rewrites all remaining children of itemArr with fixed remark texts that the
                    // approach prompt will show; itemFunc 999 or 0 lands in default, so taking one
                    // changes no stat and the approach text stays as the tip.
                    Item[] allItemArr = itemArr.GetComponentsInChildren<Item>();
                    for (int i = 0; i < allItemArr.Length; i++)
                    {
                        int itemRandom = this.RandomRange();
                        // Rolls 0 to 10 (11 values) and each later band up to 80 (10 values) pick
                        // the first eight remarks, 81 to 95 (15 values) the ninth, and 96 to 99 (4
                        // values) the last, which has its own name.
                        if (itemRandom <= 10)
                        {
                            allItemArr[i].itemDes = "他不就是富二代吗有什么了不起";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "他不就是富二代吗有什么了不起";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 20)
                        {
                            allItemArr[i].itemDes = "含着金钥匙出生有什么值得骄傲";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "含着金钥匙出生有什么值得骄傲";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 30)
                        {
                            allItemArr[i].itemDes = "我要是他我比他更出色";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "我要是他我比他更出色";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 40)
                        {
                            allItemArr[i].itemDes = "只不过睡他妈的人牛逼啊";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "只不过睡他妈的人牛逼啊";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 50)
                        {
                            allItemArr[i].itemDes = "我要这个出生我早就成功了";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "我要这个出生我早就成功了";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 60)
                        {
                            allItemArr[i].itemDes = "有钱人没一个好东西";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "有钱人没一个好东西";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 70)
                        {
                            allItemArr[i].itemDes = "他会啥不就有个好爹吗";
                            allItemArr[i].itemFunc = 0;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "他会啥不就有个好爹吗";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 80)
                        {
                            allItemArr[i].itemDes = "这种有钱人一看句很渣";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "这种有钱人一看句很渣";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 95)
                        {
                            allItemArr[i].itemDes = "真想跟他一样啊好羡慕";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "指责";

                            allItemArr[i].realItemDes = "真想跟他一样啊好羡慕";
                            allItemArr[i].realItemName = "指责";
                            continue;
                        }
                        if (itemRandom <= 100)
                        {
                            allItemArr[i].itemDes = "别骂了\n其实他可能也有很多不快乐";
                            allItemArr[i].itemFunc = 999;
                            allItemArr[i].itemName = "理解";

                            allItemArr[i].realItemDes = "别骂了\n其实他可能也有很多不快乐";
                            allItemArr[i].realItemName = "理解";
                            continue;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Set after the switch so every pickup, including default cases, shows the current tip
            // text.
            isShowText = true;


            if (itemGO != null)
            {
                // Removes the taken item from the scene.
                Destroy(itemGO);
            }
        }

    }

    void PlayAnim(string aniName)
    {
        if (aniPlayer != null)
        {
            // Loops the named animation on track 0, replacing whatever plays there; the Complete
            // handler from Start fires at the end of each loop.
            aniPlayer.AnimationState.SetAnimation(0, aniName, true);
        }
    }


    void OnCollisionExit2D(Collision2D collision)
    {
        // Cleared on leaving any collider even if another contact remains; OnCollisionStay2D sets
        // it again on the next physics step while still touching.
        isInRigidBody = false;
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        // On contact, the animation follows isKeyDown as left by the latest Update.
        if (!isKeyDown)
        {
            PlayAnim("ani_idle");
        }
        else
        {
            PlayAnim("ani_run");
        }
        isInRigidBody = true;
    }


    void OnCollisionStay2D(Collision2D collision)
    {
        isInRigidBody = true;
    }

    private int frame = 0;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Checked first and returns early because a name containing "finalItem" also contains
        // "Item" and would match the general item branch too; merely entering already sets
        // isGetFinalItem and vSpeedMax 100.
        if (collision.gameObject.name.Contains("finalItem"))
        {
            GameData.isGetFinalItem = true;
            vSpeedMax = 100;
            itemGO = collision.gameObject;
            isInItem = true;
            Item item = itemGO.GetComponent<Item>();
            txtTips.text = "按L获得\"" + item.itemName + "\n" + item.itemDes;
            isShowText = true;
            return;
        }


        //制造体会： 通过tigger的形式影响角色的属性
        if (collision.gameObject.name.Contains("item") || collision.gameObject.name.Contains("Item"))
        {
            itemGO = collision.gameObject;
            isInItem = true;
            Item item = itemGO.GetComponent<Item>();
            txtTips.text = "按L获得\"" + item.itemName + "\n" + item.itemDes;
            isShowText = true;

        }


        //分阶段时间段感知
        if (collision.gameObject.name.Contains("Line"))
        {
            if (collision.gameObject.name.Contains("qingnian"))
            {
                txtTips.text = "你 已步入青年";
                AudioClip newAudio = Resources.Load<AudioClip>("Music/qingnian");
                if (bgmPlayer.isPlaying)
                { bgmPlayer.Stop(); }
                bgmPlayer.clip = newAudio;
                bgmPlayer.Play();
                isShowText = true;
            }
            if (collision.gameObject.name.Contains("zhongnian"))
            {
                txtTips.text = "你 已步入中年";
                AudioClip newAudio = Resources.Load<AudioClip>("Music/zhongnian");
                if (bgmPlayer.isPlaying)
                { bgmPlayer.Stop(); }
                bgmPlayer.clip = newAudio;
                bgmPlayer.Play();
                // Without the final item, the middle stage line lowers vSpeedMax by 30 and the
                // late one by 10 more; for example, 50 becomes 20 and then 10.
                if (!GameData.isGetFinalItem)
                {
                    vSpeedMax -= 30;
                }
                isShowText = true;
            }
            if (collision.gameObject.name.Contains("laonian"))
            {
                txtTips.text = "你 已步入老年";
                AudioClip newAudio = Resources.Load<AudioClip>("Music/laonian");
                if (bgmPlayer.isPlaying)
                { bgmPlayer.Stop(); }
                bgmPlayer.clip = newAudio;
                bgmPlayer.Play();
                if (!GameData.isGetFinalItem)
                {
                    vSpeedMax -= 10;
                }
                isShowText = true;
            }

        }


        //实现跳转
        if (collision.gameObject.name.Contains("End"))
        {
            // Each ending bumps its counter toward unlocking left movement in Update, records
            // currentEnd in GameData, then loads the Ending scene by path.
            if (collision.gameObject.name.Contains("End1"))
            {
                GameData.finishEnd1Count++;
                txtTips.text = "结局1";
                isShowText = true;
                GameData.currentEnd = 1;
                SceneManager.LoadScene("Scenes/Ending");
            }
            else if (collision.gameObject.name.Contains("End2"))
            {
                GameData.finishEnd2Count++;
                txtTips.text = "结局2";
                isShowText = true;
                GameData.currentEnd = 2;
                SceneManager.LoadScene("Scenes/Ending");
            }
            else if (collision.gameObject.name.Contains("End3"))
            {
                GameData.finishEnd3Count++;
                txtTips.text = "结局3";
                isShowText = true;
                GameData.currentEnd = 3;
                SceneManager.LoadScene("Scenes/Ending");
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        //退出范围   不在显示小字
        if (collision.gameObject.name.Contains("item") || collision.gameObject.name.Contains("Item"))
        {
            // Leaving an item hides the tip and stops L from picking it up.
            isInItem = false;
            isShowText = false;
        }

        //离开挫折箱显示挫折小字
        if (collision.gameObject.name.Contains("cuozhe1"))
        {
            if (GameData.isGetFinalItem)
            {
                txtTips.text = "小挫折罢了没啥事儿";
            }
            else
            {
                int rand = RandomRange();
                // Rolls 0 to 33 (34 values) pick the first text and 34 to 66 and 67 to 99 (33
                // each) the others; the last test always matches.
                if (rand <= 33)
                    txtTips.text = "你 投资失败\n陷入低谷";
                else if (rand <= 66)
                    txtTips.text = "你 中年丧偶\n痛苦不堪";
                else if (rand <= 100)
                    txtTips.text = "公司裁员\n失去经济来源";
            }
            isShowText = true;
        }
        if (collision.gameObject.name.Contains("cuozhe2"))
        {
            if (GameData.isGetFinalItem)
            {
                txtTips.text = "小挫折罢了没啥事儿";
            }
            else
            {
                int rand = RandomRange();
                if (rand <= 33)
                    txtTips.text = "你以为就这样过一辈子\n命运还是捉弄你\n你查出了癌症";
                else if (rand <= 66)
                    txtTips.text = "你以为就这样过一辈子\n命运还是捉弄你\n你中年丧子";
                else if (rand <= 100)
                    txtTips.text = "你以为就这样过一辈子\n命运还是捉弄你\n你被骗背上巨额贷款";
            }
            isShowText = true;
        }

        //离开时间阶段标志线不再显示
        if (collision.gameObject.name.Contains("Line"))
        {
            // Leaving a stage line hides its tip.
            isShowText = false;
        }

    }


    public void StartLoadingEnding()
    {
    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so results run from 0 to 99 and every &lt;=
    /// 100 test in this class always passes.
    /// </summary>
    public int RandomRange()
    {
        return Random.Range(0, 100);
    }




}
