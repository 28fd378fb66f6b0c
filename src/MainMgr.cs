/*
 * Runs one stage of a side-scrolling runner. MainMgr updates stamina and passive healing every
 * frame. While a run is on, it moves the scenery, counts distance, places the goal flag and spawns
 * normal and boss enemies. Each player collision goes to encount, which settles one exchange
 * through BattleCalc and pays out exp, gold and drops. MoveBg scrolls two copies of each
 * background layer, and Ob_Enemy keeps spawned enemies in a static 20-slot queue whose head is the
 * current foe. Runstart must come first; GameOver, GameClear or GameReturn end the run through
 * Runend, and BackMainMenu then restores the menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMgr : MonoBehaviour {
    /// <summary>
    /// Points to this component once Start has run; other classes reach the manager through it, so
    /// it is null before then.
    /// </summary>
    public static MainMgr isHd;
    /// <summary>
    /// Update calls PlayGame only while this is 0, so scrolling and spawning stop during a fight; a
    /// kill or Runend sets it back to 0.
    /// </summary>
    public static int encountFlag; //0平常　1出会い戦開始　
    /// <summary>
    /// Seconds of heal time per stamina point, shared by Update, Runstart and StaminaHeal.
    /// </summary>
    public static int staminatime = 180;
    public user PL = new user();
    /// <summary>
    /// Set to 1.0 by Onclick; it only counts down in Update while a run is on.
    /// </summary>
    float ClickTime;
    float interval = 0.2f;
    float intervalt = 1.0f;
    /// <summary>
    /// Countdown between passive heals; reset from speedchk after each heal.
    /// </summary>
    float Healinv = 0.5f;
    /// <summary>
    /// One-second countdown that takes one unit off StaminaHealTime each time it passes zero.
    /// </summary>
    float staminv = 1.0f;
    /// <summary>
    /// 1 while a run is in progress and 0 otherwise; Update skips all run logic while it is 0.
    /// </summary>
    public static int runIson;

    //ステージ、フラグ、メニューボタンなど
    public Text Tabt;
    public Toggle Tab1;
    public Toggle Tab2;
    public Toggle Tab22;
    public GameObject MAP;
    public GameObject HOME;
    public GameObject Flag;
    public GameObject MainBack;

    //ここから戦闘
    public int stNo = 0;
    public Image BattleButonIcon;
    public Text BattleIconText;
    public Image ItemButtonIcon;
    public Text ItemIconText;
    /// <summary>
    /// Lowered by 0.1 on every Bgmove step; a normal enemy spawns once it reaches 0 or less.
    /// </summary>
    float EnAppearDist = 1.5f;

    /// <summary>
    /// Fraction of one distance unit; each Bgmove adds 0.07, so NowDist rises every 15 steps (14
    /// steps give only 0.98).
    /// </summary>
    float distfloat = 0f;
    public GameObject FadeCanvas;

    /// <summary>
    /// Becomes 1 once the goal flag exists; this stops normal spawns and makes the next contact
    /// with no enemy a clear.
    /// </summary>
    public int goalchk;
    /// <summary>
    /// Drops picked up during this run; only the first tmpdropno entries are valid, and
    /// GetItemAddList moves them into HaveList.
    /// </summary>
    public int[] tmpDroplist = new int[Player.HaveMax];
    public int tmpdropno;
    public int tmpGold;
    public Fade fade;

    public GameObject BattleBar;

    public Slider AtSlider;
    public RectTransform AttackBar;
    /// <summary>
    /// 0 until the boss spawns; the boss spawn check needs it to be 0, so a boss spawns once per
    /// run.
    /// </summary>
    public int bosschk;
    /// <summary>
    /// Number of contacts with the current enemy; it picks the death animation and is reset after
    /// each kill.
    /// </summary>
    public int attaknum = 0;

    //AD
    public GameObject adbutton;

    // Use this for initialization
    void Start() {
        // Opens tutorial window 0 when the tutorial has not begun.
        if (Data.system.TutrialCheck == 0) {
            StageOpening.CreateWindow(0);
        }
        fade = FadeCanvas.GetComponent<Fade>();
        isHd = this.GetComponent<MainMgr>();
        // The return tab stays disabled until Runstart turns it on.
        Tab1.enabled = false;
        
        // A player name equal to this literal clears the heal time, so the Update check fills
        // stamina to its maximum.
        if ( Data.D_Play.name == "あああでばっぐ") {
            Data.D_Play.StaminaHealTime = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // StaminaHealTime drops by one per second of real time through staminv, while sumplaytime
        // grows by one per frame and only while heal time remains.
        if (Data.D_Play.StaminaHealTime > 0)
        {
            Data.system.sumplaytime += 1;
            if (staminv < 0)
            {
                Data.D_Play.StaminaHealTime--;
                staminv = 1.0f;
            }
            staminv -= Time.deltaTime;
        }
        // Regains one stamina point whenever the remaining heal time drops to what the
        // still-missing points need. Example: max 7, stamina 5, so (7-5-1)*180 = 180; once
        // StaminaHealTime falls to 180 or less, stamina becomes 6, and at 0 it becomes 7.
        if ((Data.D_Play.maxStamina - Data.D_Play.Stamina-1)* staminatime >= Data.D_Play.StaminaHealTime && Data.D_Play.maxStamina > Data.D_Play.Stamina)
        {
            Data.D_Play.Stamina += 1;
        }
        // Healing, click decay and stage play run only during a run.
        if (MainMgr.runIson > 0)
        {
            // Passive regen needs SkillAttack[3] above 0. It adds 2 HP, capped at maxHP, every
            // 2/speedchk seconds; with speedchk 2 that is once a second.
            if (Healinv < 0 && Data.D_Play.SkillAttack[3] > 0)
            {
                Data.D_Play.HP += 2;
                if (Data.D_Play.HP > Data.D_Play.maxHP)
                {
                    Data.D_Play.HP = Data.D_Play.maxHP;
                }
                Healinv = 2.0F / Data.system.speedchk;
            }
            Healinv -= Time.deltaTime;
            ClickTime -= Time.deltaTime;
            if (encountFlag == 0)
            {
                PlayGame();
            }


        }
    }
     /// <summary>
     /// Starts loading a movie ad through AdmobMgr.
     /// </summary>
     public void admovie()
    {

        AdmobMgr.isHd.LoadMovieStart();
    }

    public void PlayGame()
    {
        // min holds the index of the nearest exit not yet reached and x its distance; 100000 is
        // the starting bound.
        int min=-1 ,x = 100000;
        // Skips exits whose ClearDist is at or below the stage's best distance s_Dist and keeps
        // the smallest one left. Example: ClearDist {30, 50} with s_Dist 30 gives min 1 and x 50.
        for(int i = 0; i < Data.D_Stage.Stagelist[stNo].nextnum; i++)
        {
            if(Data.D_Stage.Stagelist[stNo].s_Dist >= Data.D_Stage.Stagelist[stNo].ClearDist[i])
            {
                continue;
            }
            if (goalchk == 0 &&Data.D_Stage.Stagelist[stNo].ClearDist[i] < x)
            {
                min = i;
                
                x= Data.D_Stage.Stagelist[stNo].ClearDist[i];
            }
        }
        if(min != -1)
        {
            // The flag appears when NowDist + 2 reaches the exit; for ClearDist 50 that is NowDist
            // 48.
            if(Data.D_Stage.Stagelist[stNo].ClearDist[min] <= (Data.D_Stage.NowDist+2) && goalchk == 0)
            {
                Flag = Instantiate(Resources.Load<GameObject>("Prefabs/Flag"));
                goalchk = 1;
            }
        }


        //殴りに行く処理
        if (goalchk == 0 && EnAppearDist <= 0 && Data.D_Stage.Stagelist[stNo].BossDist != (Data.D_Stage.NowDist + 2))
        {
            // A normal spawn needs no flag, an expired counter and a distance other than the boss
            // distance; it picks one of the first monsnum entries of MonsterList.
            int monn = Random.Range(0, Data.D_Stage.Stagelist[stNo].monsnum);
            Ob_Enemy.gen(Data.D_Stage.Stagelist[stNo].MonsterList[monn]);
            // The next spawn comes after 0.7 to 1.7 units of counter, which is 7 to 17 Bgmove
            // steps.
            EnAppearDist = 0.7f + Random.Range(0, 1.0f);
        }
        // The boss spawns once, when BossDist equals NowDist + 2, and only if the stage has a boss
        // (BossMonsterNo not 0).
        if (Data.D_Stage.Stagelist[stNo].BossMonsterNo != 0 && Data.D_Stage.Stagelist[stNo].BossDist == (Data.D_Stage.NowDist + 2) && bosschk==0)
        {
            Ob_Enemy.gen(Data.D_Stage.Stagelist[stNo].BossMonsterNo);
            bosschk=1;
            EnAppearDist = 1.4f + Random.Range(0, 1.0f);

            Bosseffect.Create();
        }
        // After distance 25, bosschk goes up by one each time (NowDist - 20 - bosschk) divides
        // evenly by BossDist. Example: BossDist 10, bosschk 1, NowDist 31 gives 10 % 10 = 0, so
        // bosschk becomes 2. BossDist cannot be 0 here, because the boss spawn already needed
        // BossDist == NowDist + 2.
        if(Data.D_Stage.NowDist > 25 && bosschk > 0 && ((Data.D_Stage.NowDist-20-bosschk)% Data.D_Stage.Stagelist[stNo].BossDist)==0)
        {
            bosschk += 1;
        }

        // One scroll step every 0.05/speedchk seconds; at speedchk 1 that is 20 steps a second, so
        // one distance unit takes 0.75 s.
        if (interval < 0)
        {
            Bgmove();
            interval = 0.05f/Data.system.speedchk;
        }
        interval -= Time.deltaTime;
    }
    /// <summary>
    /// Subtracts the current level's cost before raising lv, so the extra exp carries over. encount
    /// calls this once per kill, so only one level is gained per kill.
    /// </summary>
    public void LVUp()
    {
        Data.D_Play.exp -= calExp();
        Data.D_Play.lv++;
        Data.D_Play.StatusPoint += 3;
        PlayerAnimation.isHd.animTextLV(string.Empty);
    }
    /// <summary>
    /// Exp needed is 60·1.1^lv + 5·lv, truncated; at lv 1 it is 66 + 5 = 71, and at lv 10 it is
    /// 155.6 + 50, giving 205.
    /// </summary>
    public static int calExp()
    {
        return (int)(60 * Mathf.Pow(1.1f,Data.D_Play.lv) + Data.D_Play.lv * 5);
    }


    /// <summary>
    /// Called from PlayerAnimation.OnCollisionEnter2D. Touching something while the flag is out and
    /// the queue has no enemy counts as reaching the goal.
    /// </summary>
    public void encount()
    {
        if(goalchk ==1 && Ob_Enemy.isHd == null)
        {
            GameClear();
        }
        else
        {
            attaknum++;
            int atto = 1;
            // A click sets ClickTime to 1.0 and it falls by the time that passes, so a click within
            // the last half second doubles the attack. ClickTime is reset to zero at the end of
            // every contact.
            if (ClickTime > 0.5)
            {
                atto = 2;
            }
            // Setting encountFlag to 1 pauses PlayGame until the enemy dies or the run ends.
            encountFlag = 1;
            BattleCalc.BattleCalculation(Ob_Enemy.isHd.returnEnemyuserClass(), atto, PL);

            // A weapon slot of -1 means bare hands, which use slash animation and sound 0;
            // otherwise the item's iwetype picks both.
            int eqno= Data.D_Play.Equip[(int)kind.kind_weapon];
            if (eqno == -1) {
                Ob_Enemy.isHd.SwordAnim(0);
                efAudio.isHd.OnceSE(0);
            }
            else
            {
                Ob_Enemy.isHd.SwordAnim((int)Data.D_Item.Itemlist[eqno].iwetype);
                efAudio.isHd.OnceSE((int)Data.D_Item.Itemlist[eqno].iwetype);
            }
            if (atto > 1) {
                efAudio.isHd.OnceSE(0);
            }

            // Player HP is checked before the enemy's, so when both fall to 0 in one exchange the
            // run ends in GameOver with no reward.
            if (Data.D_Play.HP <= 0)
            {
                GameOver();
                return;
            }
            else
            {
                // The enemy counts as dead once its HP is 0 or below.
                if (Ob_Enemy.isHd.HP <= 0)
                {
                    Data.system.sumpEnemydeath++;
                    // Refreshes PL so that its IT and LK values are current for the rewards below.
                    PL.calc();
                    // Exp is the base times max(2·log10(IT), 1); with IT 100 a base of 10 gives 10
                    // × 4 = 40, and any IT below about 3.16 uses the factor 1.
                    int lexp = (int)(Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].exp * System.Math.Max(System.Math.Log10(PL.IT) * 2.0,1.0));
                    Data.D_Play.exp += lexp;
                    Data.D_Play.Sumexp += lexp;
                    // Gold is the base times log10(LK) + 1; LK 10 doubles it and LK 1 leaves it as
                    // it is.
                    int lgold = (int)(Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].Gold * (System.Math.Log10(PL.LK)+1));
                    Data.D_Play.Gold += lgold;
                    tmpGold += lgold;
                    Data.system.sumGold += lgold;
                    PlayerAnimation.isHd.animTextExp(lexp.ToString());
                    


                    if (Data.D_Play.exp >= calExp())
                    {
                        LVUp();
                    }
                    ItemDrop();
                    Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].s_kill += 1;
                    // A fight of more than one contact removes the enemy with the fading exit
                    // (mode 1); a one-hit kill uses the knocked-away exit (mode 2).
                    if (attaknum > 1)
                    {
                        Ob_Enemy.isHd.dest(1);
                    }
                    if (attaknum <= 1)
                    {
                        Ob_Enemy.isHd.dest(2);
                    }
                    // Puts the player back at its start position and ends its knock-forward loop.
                    PlayerAnimation.isHd.win();
                    encountFlag = 0;
                    attaknum = 0;
                }
            }

        }
        ClickTime = 0;

    }
    /// <summary>
    /// Rolls 0–99 against 5 + min(10, 2·log10(LK)). With LK 100 the limit is 9, so 10 of the 100
    /// rolls drop. The enemy must also have a DropItem1No and the run list must have room.
    /// </summary>
    public void ItemDrop()
    {
        
        int pr = Random.Range(0, 100);
        
       
        PL.calc();
        pr = Random.Range(0, 100);
        if (pr <= (5.0+System.Math.Min(10.0,System.Math.Log10(PL.LK)*2.0))&&Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].DropItem1No!=-1&&tmpdropno<Player.HaveMax)
        {
            // Places the drop effect 0.2 to the right of the enemy's root and tints its sprite
            // cyan.
            var dropAnimation = Instantiate(Resources.Load("Prefabs/Animation/drop")) as GameObject;
            dropAnimation.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0,1,1);
            dropAnimation.transform.localPosition = Ob_Enemy.isHd.transform.parent.localPosition;
            dropAnimation.transform.localPosition += new Vector3(0.2f, 0f, 0);
            dropAnimation.transform.GetChild(0).GetComponent<Animation>().Play();
            tmpDroplist[tmpdropno] = Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].DropItem1No;
            tmpdropno++;
        }
    }
    /// <summary>
    /// Opens the one-second window that doubles the next attack and refreshes the weapon icon.
    /// </summary>
    public void Onclick()
    {
        ClickTime = 1.0f;
        changeBattleIcon();
    }

    public void OnClickHeal()
    {
        // Item 0 heals 30 and plays the heal effect, and item 4 heals 100; both empty the slot by
        // setting it to -1. Other values leave the slot unchanged.
        switch (Data.D_Play.Equip[(int)kind.kind_item])
        {
            case 0:
                Data.D_Play.Equip[(int)kind.kind_item] = -1;
                Data.D_Play.HP += 30;
                changeHealIcon();
                PlayerAnimation.isHd.HealAnim();

                break;
            case 4:
                Data.D_Play.Equip[(int)kind.kind_item] = -1;
                Data.D_Play.HP += 100;
                changeHealIcon();
                break;
            case -1:
                break;
        }
        changeHealIcon();
    }
    /// <summary>
    /// Loads the icon by item number from Sprites/ItemIcon; an empty slot shows the default icon
    /// and text.
    /// </summary>
    public void changeBattleIcon()
    {
        if (Data.D_Play.Equip[(int)kind.kind_weapon] != -1)
        {
            BattleButonIcon.sprite = Resources.Load<Sprite>("Sprites/ItemIcon/" + Data.D_Play.Equip[(int)kind.kind_weapon]);
            BattleIconText.text = Data.D_Item.Itemlist[Data.D_Play.Equip[(int)kind.kind_weapon]].Itemname();

        }
        else
        {
            BattleButonIcon.sprite = Resources.Load<Sprite>("Sprites/icon/icon5");
            BattleIconText.text = "素手";
        }
    }
    public void changeHealIcon()
    {
        if (Data.D_Play.Equip[(int)kind.kind_item] != -1)
        {
            ItemButtonIcon.sprite = Resources.Load<Sprite>("Sprites/ItemIcon/" + Data.D_Play.Equip[(int)kind.kind_item]);
            ItemIconText.text = Data.D_Item.Itemlist[Data.D_Play.Equip[(int)kind.kind_item]].Itemname();
        }
        else
        {
            ItemButtonIcon.sprite = Resources.Load<Sprite>("Sprites/icon/icon5");
            ItemIconText.text = "なし";
        }
    }

    public void GameOver()
    {
        if (MainMgr.runIson == 1)
        {
            // The ad check runs before overAd is raised, so with a counter starting from 0 an ad
            // loads on the 3rd, 7th, 11th game over and so on, once the tutorial has reached step
            // 32.
            if ((Data.system.overAd % 4) == 2 && Data.system.TutrialCheck >= 32)
            {
                AdmobMgr.isHd.LoadMovieStart();
            }
            Data.system.overAd++;
            Debug.Log("overAd="+Data.system.overAd);


            // Turns the background black for the game-over screen.
            MoveBg.isHd.ColorChange(0, 0, 0);
            PlayerAnimation.isHd.GameOver();
            efAudio.isHd.ChangeBGM("Over");
            ResultMgr.CreateResult((int)RunRes.Over);
            Runend();
        }
    }
    public void GameClear()
    {
        if (MainMgr.runIson == 1)
        {
            if (Data.system.TutrialCheck == 20)
            {
                StageOpening.CreateWindow(20);
            }
            // Clearing stage 25 hides that stage again (s_pop 0) and opens window 60; BackMainMenu
            // is where it gets shown.
            if (stNo == 25)
            {
                Data.D_Stage.Stagelist[25].s_pop = 0;
                StageOpening.CreateWindow(60);
            }
            // Saves the new best distance with the same +2 offset used when the flag is placed.
            if (Data.D_Stage.Stagelist[stNo].s_Dist < Data.D_Stage.NowDist)
            {
                Data.D_Stage.Stagelist[stNo].s_Dist = Data.D_Stage.NowDist + 2;
            }
            PlayerAnimation.isHd.StageClear();
            efAudio.isHd.ChangeBGM("Clear");
            GetItemAddList();
            ResultMgr.CreateResult((int)RunRes.Clear);
            Runend();
        }
    }

    public void GameReturn(int i)
    {
        // The first call opens the confirmation dialog. The run ends only when YNCanvas.chk has
        // been set during a run; otherwise the run tab is switched back on.
        if (Tab22.isOn || YNCanvas.chk)
        {
            if (!YNCanvas.lockDoublewindow)
            {
                YNCanvas.Create((int)YNMes.mes0, "冒険から帰還", "ここで冒険をあきらめて帰りますか？（拾ったアイテムは持って帰ります）");

            }
            if (MainMgr.runIson == 1 && YNCanvas.chk)
            {
                // The best distance here has no +2 offset, unlike GameClear.
                if (Data.D_Stage.Stagelist[stNo].s_Dist < Data.D_Stage.NowDist)
                {
                    Data.D_Stage.Stagelist[stNo].s_Dist = Data.D_Stage.NowDist;
                }
                PlayerAnimation.isHd.StageReturn();
                GetItemAddList();
                ResultMgr.CreateResult((int)RunRes.Return);
                Runend();
            }
            else
            {
                Tab1.isOn = true;
            }
        }

    }
    /// <summary>
    /// Each drop goes into the first -1 slot of HaveList and is marked in the library; the filled
    /// slots passed on the way are also marked. When no slot is -1 the drop is not added.
    /// </summary>
    public void GetItemAddList() {
        for (int k = 0; k < tmpdropno; k++)
        {

            for (int f = 0; f < Player.HaveMax; f++)
            {
                if (Data.D_Play.HaveList[f] == -1)
                {
                    Data.D_Play.HaveList[f] = tmpDroplist[k];
                    Data.system.LibraryItemChk[tmpDroplist[k]] = 1;
                    break;
                }
                else
                {
                    Data.system.LibraryItemChk[Data.D_Play.HaveList[f]] = 1;
                }
            }
        }
    }

    public void Runstart()
    {
        
        // With no stamina an alert is shown and nothing else changes. Stamina is spent only once
        // the tutorial is past step 31.
        if (Data.D_Play.Stamina > 0)
        {
            if (Data.system.TutrialCheck > 31)
            {
                Data.D_Play.Stamina--;
                // Each run adds 179 seconds rather than 180, which fits the Update check that
                // regains a point once the time drops to (missing-1)*180.
                Data.D_Play.StaminaHealTime += staminatime - 1;
            }
        }
        else
        {
            AlertView.Create((int)Alert.noStamina, string.Empty, string.Empty);
            return;
        }

        // Saves right after paying stamina and before any run state is reset.
        SaveLoad.Save();//ここでセーブ
        // The stage number comes from the selection screen and sets both background layers.
        stNo = selectBtn.NowSelectStageNo;
        MoveBg.isHd.BgChange(stNo, stNo);
        MoveBg.isHd.ColorChange(1, 1, 1);
        // Resets the per-run counters and distance that PlayGame and GetItemAddList read.
        tmpdropno = 0;
        tmpGold = 0;
        goalchk = 0;
        Data.D_Stage.NowDist = 0;
        bosschk = 0;

        efFade.FadeWindow((int)Faderate.out5, fade);
        efAudio.isHd.ChangeBGM("Battle");

        changeHealIcon();
        changeBattleIcon();
        BattleBar.SetActive(true);

        Tabt.text = "帰還";
        MAP.SetActive(false);
        HOME.SetActive(true);
        Tab1.isOn = true;
        Tab1.enabled = true;
        Tab2.gameObject.SetActive(false);
        Tab22.gameObject.SetActive(true);
        Tab22.isOn = false;
        MainBack.SetActive(false);
        // Spawns the player; its Start sets PlayerAnimation.isHd and the player's battle display.
        PlayerAnimation.gen();



        // runIson is set last, so Update begins running the stage only after everything above is
        // ready.
        runIson = 1;//スタート
        Data.D_Play.HP = Data.D_Play.maxHP;
    }
    public void Runend()
    {
        // Removes the goal flag if one was placed, so the next run starts without one.
        if (Flag != null)
        {
            Destroy(Flag);
            Flag = null;
        }
        BattleBar.SetActive(false);
        encountFlag = 0;
        runIson = 0;//プレイ終了
        // Each dest(0) destroys the queue head and shifts the queue, so this removes up to 10
        // enemies one after another.
        for (int i = 0; i < 10; i++)
        {
            if (Ob_Enemy.isHd != null) 
            {
                Ob_Enemy.isHd.dest(0);
            }
        }
        // Unlocks each next stage whose ClearDist is at most NowDist + 1; an exit at 50 opens once
        // NowDist reaches 49.
        for (int j = 0; j < 10; j++)
        {
            if (Data.D_Stage.Stagelist[stNo].nextId[j] != -1)
            {
                if (Data.D_Stage.Stagelist[stNo].ClearDist[j] <= Data.D_Stage.NowDist + 1)
                {
                    Data.D_Stage.Stagelist[Data.D_Stage.Stagelist[stNo].nextId[j]].s_pop = 1;

                }
            }
        }

        // Refills HP and saves after every way of ending a run.
        Data.D_Play.HP = Data.D_Play.maxHP;
        SaveLoad.Save();//ここでセーブ
    }
    public void BackMainMenu()
    {
        efFade.FadeWindow((int)Faderate.out5, fade);

        // Once StoreLV is above 50 at tutorial step 33, stage 25 is unlocked and window 50 opens.
        if (Data.D_Play.StoreLV > 50 && Data.system.TutrialCheck == 33)
        {
            Data.D_Stage.Stagelist[25].s_pop = 1;
            StageOpening.CreateWindow(50);
        }
        Tabt.text = "冒険";
        efAudio.isHd.ChangeBGM("BGM");
        // Destroys the player made in Runstart; the menu objects are then restored and the stage
        // list is rebuilt.
        Destroy(PlayerAnimation.isHd.gameObject);
        Tab1.enabled = false;
        HOME.SetActive(false);
        Tab2.gameObject.SetActive(true);
        MAP.SetActive(true);
        Tab22.gameObject.SetActive(false);
        MainBack.SetActive(true);
        StageSelect.InstHd.CreateStage();
    }
    public static void StaminaHeal()
    {
        // Elapsed seconds since Data.system.StopTime are taken off the heal time, which stops at
        // 0; a zero or negative elapsed time changes nothing.
        long elapsed = SaveLoad.calcStopTime(Data.system.StopTime);
        if (elapsed > 0)
        {
            Data.D_Play.StaminaHealTime -= (int)elapsed;
            if (Data.D_Play.StaminaHealTime < 0)
            {
                Data.D_Play.StaminaHealTime = 0;
            }
            // Stamina is 7 - heal/180 - 1 with integer division. Example: 400 gives 7 - 2 - 1 = 4;
            // 1 to 179 gives 6, and 0 is raised to 7 just below.
            Data.D_Play.Stamina = 7 -(Data.D_Play.StaminaHealTime) / staminatime -1 ;
            
            if ((Data.D_Play.StaminaHealTime ==0) || Data.D_Play.Stamina > 7)
            {
                Data.D_Play.Stamina = 7;
            }
            if (Data.D_Play.Stamina < 0)
            {
                Data.D_Play.Stamina = 0;
            }
        }

    }
    public void Bgmove()
    {
        MoveBg.isHd.Bgmove();
        Ob_Enemy.MoveInstance();
        if (goalchk == 1)
        {
            // The flag moves 0.13 per step, like the lower layer and the enemies, so it stays
            // fixed on the ground.
            Flag.transform.localPosition -= new Vector3(0.13F, 0f, 0f);
        }
        distfloat += 0.07f;
        if (distfloat >= 1)
        {
            Data.D_Stage.NowDist++;
            Data.system.sumDist++;
            distfloat = 0;
        }

        EnAppearDist -= 0.1f;
    }
}

/// <summary>
/// Keeps two copies of each background layer side by side. The upper layer moves 0.05 per step and
/// the lower one 0.13, giving a parallax effect.
/// </summary>
public class MoveBg : MonoBehaviour
{
    public static MoveBg isHd;
    public SpriteRenderer Bg;
    public SpriteRenderer Bg2;
    public SpriteRenderer BgUnder;
    public SpriteRenderer Bg2Under;
    void Start()
    {
        isHd= GetComponent<MoveBg>();
    }
    public void Bgmove()
    {
        //上
        float wid = Bg.bounds.size.x;

        // Once the front copy has moved a full width to the left, it is destroyed and the second
        // copy takes its place. A fresh clone then goes one width to its right; with width 10, the
        // copy at -10 is dropped and the new one starts at 10.
        if (Bg.transform.localPosition.x <= -wid)
        {
            Destroy(Bg.gameObject);
            Bg = Bg2;
            Bg2 = null;
        }
        // Bg2 is also null before the first call, so the first step makes the second copy.
        if (Bg2 == null)
        {
            var ob = Instantiate(Bg.gameObject);

            Bg2 = ob.GetComponent<SpriteRenderer>();
            Bg2.name = Bg.name;
            Bg2.transform.localPosition = Bg.transform.localPosition + new Vector3(wid, 0f, 0f);
        }
        Bg.transform.localPosition -= new Vector3(0.05f, 0f, 0f);
        Bg2.transform.localPosition -= new Vector3(0.05f, 0f, 0f);


        //下
        wid = BgUnder.bounds.size.x;

        if (BgUnder.transform.localPosition.x <= -wid)
        {
            Destroy(BgUnder.gameObject);
            BgUnder = Bg2Under;
            Bg2Under = null;
        }
        if (Bg2Under == null)
        {
            var ob = Instantiate(BgUnder.gameObject);
            ob.name = BgUnder.name;
            Bg2Under = ob.GetComponent<SpriteRenderer>();
            Bg2Under.transform.localPosition = BgUnder.transform.localPosition + new Vector3(wid, 0f, 0f);
        }
        BgUnder.transform.localPosition -= new Vector3(0.13f, 0f, 0f);
        Bg2Under.transform.localPosition -= new Vector3(0.13f, 0f, 0f);

    }
    public void ColorChange(float r, float g, float b)
    {
        // The second copies are null until the first Bgmove clones them, hence the checks.
        if (Bg != null)
        {
            Bg.color = new Color(r, g, b);
        }
        if (Bg2 != null)
        {
            Bg2.color = new Color(r, g, b);
        }
        if (BgUnder != null)
        {
            BgUnder.color = new Color(r, g, b);
        }
        if (Bg2Under != null)
        {
            Bg2Under.color = new Color(r, g, b);
        }
    }
    public void BgChange(int UnderNo, int UpperNo)
    {
        BgUnder.sprite = Resources.Load<Sprite>("Sprites/StageBack/Bgd" + UnderNo);
        Bg.sprite = Resources.Load<Sprite>("Sprites/StageBack/Bgu" + UpperNo);
        // Existing second copies are updated here; later clones copy the front sprite.
        if (Bg2 != null)
        {
            Bg2Under.sprite = Resources.Load<Sprite>("Sprites/StageBack/Bgd" + UnderNo);
            Bg2.sprite = Resources.Load<Sprite>("Sprites/StageBack/Bgu" + UpperNo);
        }
    }
}

/// <summary>
/// The Ob_Enemy component sits on a child of the En prefab, and movement and destruction act on the
/// parent root. Spawned enemies wait in arrayisHd in spawn order, and slot 0 (isHd) is the one
/// battle code uses.
/// </summary>
public class Ob_Enemy : MonoBehaviour
{
    public static Ob_Enemy isHd;
    public static Ob_Enemy[] arrayisHd = new Ob_Enemy[20];
    public int EnId;
    public double HP;
    public double MP;

    public Text dmg;
    public Slider HPslider;
    public BattleIconBar BcisHd;
    public user EN = new user();
    /// <summary>
    /// With mode 1 or 2 the enemy is removed after this much time, and mode 1 also uses it as the
    /// sprite's alpha.
    /// </summary>
    float Destroyinterval = 1f;
    float DestroyMoveinterval = 0.05f;
    /// <summary>
    /// 0 while alive, 1 while fading out, 2 while being knocked away.
    /// </summary>
    int Destroychk = 0;

    // Use this for initialization
    void Start()
    {
        // Registers in the first empty slot; only slot 0 becomes isHd here, and an enemy finding
        // all 20 slots full is not registered.
        for (int i = 0; i < 20; i++)
        {
            if (arrayisHd[i] == null)
            {
                arrayisHd[i] = this.GetComponent<Ob_Enemy>();
                if (i == 0) {
                    isHd = this.GetComponent<Ob_Enemy>();
                }
                break;
            }
        }
        // EN is scaled by max(1, (NowDist - 90)/30), so NowDist 150 gives 2. BattleCalc.EN uses
        // max(1, (NowDist - 100)/100), which stays 1 until distance 200. HP is taken unscaled from
        // the table.
        EN.Encalc(EnId, System.Math.Max(1f, ((Data.D_Stage.NowDist - 90f) / 30f)));
        HP = Data.D_Enemy.Enlist[EnId].maxHP;
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Monster/mon" + EnId);
        BcisHd = transform.GetChild(0).GetChild((int)spriteLayerOrder.icons).GetComponent<BattleIconBar>();
        BattleCalc.EN.Encalc(EnId, System.Math.Max(1f, ((Data.D_Stage.NowDist - 100f) / 100f)));
        BattleCalc.DisplayElementInit(1, BcisHd);
        
    }

    void Update()
    {
        HPslider.value = (float)( HP / Data.D_Enemy.Enlist[EnId].maxHP );
        Destroybefore();

    }

    public void animText(string st,int critButton)
    {

        TextAnim.gen(st, dmg, critButton);

    }
    /// <summary>
    /// Spawns the slash effect at the head enemy's root plus (0.2, 0.2) and plays the head's
    /// animation.
    /// </summary>
    public void SwordAnim(int type)
    {
        var swordAnimation = Instantiate(Resources.Load("Prefabs/Animation/swordAnim" + type + "")) as GameObject;
        swordAnimation.transform.localPosition = Ob_Enemy.isHd.transform.parent.localPosition + new Vector3(0.2f, 0.2f, 0);
        Ob_Enemy.isHd.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// Shifts every slot down by one, dropping slot 0, and the new slot 0 becomes isHd. Mode 0
    /// destroys the root at once; modes 1 and 2 are handled over time by Destroybefore.
    /// </summary>
    public void dest(int mode)
    {
        for (int i = 0; i < 19; i++)
        {
            arrayisHd[i] = arrayisHd[i + 1];

        }
        isHd = arrayisHd[0];
        Destroychk = mode;
        if (mode == 0) {
            Destroy(transform.parent.gameObject);
        }
    }
    /// <summary>
    /// Moves each registered enemy 0.13 per step, matching the ground layer.
    /// </summary>
    public static void MoveInstance()
    {
        for (int i = 0; i < 20; i++)
        {
            if (arrayisHd[i] != null)
            {
                arrayisHd[i].Move();
            }
        }
    }
    public void Move()
    {
        transform.parent.localPosition -= new Vector3(0.13F, 0f, 0f);
    }
    /// <summary>
    /// A removed enemy is no longer in the queue, so MoveInstance skips it. Mode 1 turns the
    /// collider off, fades the sprite to black over a second and drifts with the ground outside
    /// fights. Mode 2 jumps (0.4, 0.15) every 0.05 s until the second is up.
    /// </summary>
    public void Destroybefore()
    {
        if (Destroychk == 1)//逃げる消滅
        {
            if (DestroyMoveinterval < 0 && MainMgr.encountFlag == 0)
            {
                DestroyMoveinterval = 0.05f;
                Move();
            }
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, Destroyinterval);
            if (Destroyinterval <= 0)
            {

                Destroy(transform.parent.gameObject);
            }
            Destroyinterval -= Time.deltaTime;
            DestroyMoveinterval -= Time.deltaTime;
        }
        if (Destroychk == 2)//死ぬ消滅
        {
            GetComponent<BoxCollider2D>().enabled = false;

            if (DestroyMoveinterval < 0)
            {
                DestroyMoveinterval = 0.05f;
                transform.parent.localPosition += new Vector3(0.4f, 0.15f, 0);
            }
            if (Destroyinterval <= 0)
            {

                Destroy(transform.parent.gameObject);
            }
            Destroyinterval -= Time.deltaTime;
            DestroyMoveinterval -= Time.deltaTime;
        }

    }

    /// <summary>
    /// EnId is set right after Instantiate, before the new enemy's Start runs, so Start loads the
    /// right stats and sprite.
    /// </summary>
    public static void gen(int MonsterNo)
    {
        var obje = Instantiate(Resources.Load<GameObject>("Prefabs/En"));
        obje = obje.GetComponent<Transform>().GetChild(0).gameObject;
        obje.GetComponent<Ob_Enemy>().EnId = MonsterNo;
    }

    public user returnEnemyuserClass()
    {
        return EN;
    }

    /// <summary>
    /// Replaces the enemy's stats object outright.
    /// </summary>
    public void installEN(user eni)
    {
        EN = eni;
    }
}

/// <summary>
/// Runs the player sprite: the two-frame running animation, the HP bar, the battle text and the
/// bounce loop. After a contact the player is thrown back, then pushed forward into the enemy until
/// win.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    public static PlayerAnimation isHd;
    float interval = 0.2f;
    float einterval;
    /// <summary>
    /// Its own contact flag, apart from MainMgr.encountFlag; set on a contact and cleared by win.
    /// </summary>
    int encountFlag;
    public Slider HPslider;
    public Text dmg;
    public Text Heal;
    public Text exp;
    public Text Lvup;
    /// <summary>
    /// 0 while running, 1 after a clear or return (animation goes on, no pushing), 2 after death
    /// (animation stops).
    /// </summary>
    public int clearchk;
    public Vector3 defaultPos;
    public static BattleIconBar BcisHd;

    void Start()
    {
        isHd = GetComponent<PlayerAnimation>();
        clearchk = 0;
        // Saved so that win can put the player back here.
        defaultPos = transform.localPosition;
        BcisHd = transform.GetChild(0).GetChild((int)spriteLayerOrder.icons).GetComponent<BattleIconBar>();
        BattleCalc.PL.calc();
        BattleCalc.DisplayElementInit(0,null);
    }
    void Update()
    {
        HPslider.value = (float)(Data.D_Play.HP / Data.D_Play.maxHP);
        if (clearchk != 2)
        {
            Anim();
        }
        // Once 0.18 s has passed since the knockback, a 0.4 impulse is added every frame until
        // win, which drives the player back into the enemy for the next contact.
        if (clearchk == 0)
        {
            if (einterval > 0)
            {
                einterval -= Time.deltaTime;
            }
            if (einterval <= 0 && encountFlag == 1)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0.4f, 0), ForceMode2D.Impulse);
            }
        }
    }
    /// <summary>
    /// Alternates frames about every 0.1 s: runner_0 while the timer is under 0.1, then runner_1
    /// when it drops below 0 and restarts at 0.2.
    /// </summary>
    public void Anim()
    {
        if (interval < 0)
        {
            GetComponent<SpriteRenderer>().sprite = GetSprite("Sprites/runner", "runner_1");
            interval = 0.2f;
        }
        if (interval < 0.1)
        {

            GetComponent<SpriteRenderer>().sprite = GetSprite("Sprites/runner", "runner_0");
        }
        interval -= Time.deltaTime;
    }
    public void animTextDmg(string st)
    {

        TextAnim.gen(st, dmg,0);

    }
    public void animTextHeal(string st)
    {

        TextAnim.gen(st, Heal,0);

    }
    public void animTextExp(string st)
    {
        TextAnim.gen(st + "exp", exp, 0);
    }
    /// <summary>
    /// Always shows the fixed text LVUP, whatever st is.
    /// </summary>
    public void animTextLV(string st)
    {

        TextAnim.gen("LVUP", Lvup, 0);

    }
    public void HealAnim()
    {
        var healAnimation = Instantiate(Resources.Load("Prefabs/Animation/heal"), transform.parent) as GameObject;

        healAnimation.transform.localPosition -= new Vector3(0.4f, 0f, 0f);
    }
    /// <summary>
    /// Every collision goes to encount. The knockback follows only if encountFlag is still 1
    /// afterwards, meaning both sides survived; a kill, clear or death sets it to 0.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {

        MainMgr.isHd.encount();
        if (MainMgr.encountFlag == 1)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-2f, 0), ForceMode2D.Impulse);
            einterval = 0.18F;
            encountFlag = 1;
        }

    }
    public void win()
    {
        encountFlag = 0;
        transform.localPosition = defaultPos;

    }
    public void StageClear()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0), ForceMode2D.Impulse);
        clearchk = 1;
    }
    /// <summary>
    /// Stops the player, pushes it left and mirrors its scale so it faces the way back.
    /// </summary>
    public void StageReturn()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, 0), ForceMode2D.Impulse);
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
        clearchk = 1;
    }
    /// <summary>
    /// Shows the dead sprite; clearchk 2 stops Anim and the contact pushes.
    /// </summary>
    public void GameOver()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/dead");
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 0), ForceMode2D.Impulse);
        clearchk = 2;
    }
    public static void gen()
    {
        Instantiate(Resources.Load<GameObject>("Prefabs/Player"));
    }

    /// <summary>
    /// Loads every sprite in the sheet on each call and returns the one with a matching name, or
    /// null if none matches.
    /// </summary>
    public Sprite GetSprite(string fileName, string spriteName)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>(fileName);
        return System.Array.Find(sprites, sprite => sprite.name.Equals(spriteName));
    }
}
