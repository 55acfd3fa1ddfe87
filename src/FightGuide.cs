/*
 * Runs a scripted in-battle tutorial entirely as static state. SetFubenId picks a chapter from 0
 * to 5, and StartGuide runs that chapter's opening. After that, battle events arrive through the
 * public On... methods and advance one shared step counter. Each handler checks isGuideStarted,
 * usually the chapter id, and the exact step it expects, so an event in the wrong state is ignored
 * and one event can drive different stages. Chapter 0 is a click-driven demo with three spawned
 * dummies, a guide panel, a click area and TimeManager delays; the other chapters steer the player
 * with a pointing hand and tips toward soldier selection, deployment points, the support button
 * and finally auto battle. StopGuide resets the counters and input locks and tears down the panel,
 * click area and camera depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightGuide
{
    /// <summary>
    /// Chapter id, where -1 means none is set. StartGuide ignores -1 and any value above 5, and
    /// StopGuide puts it back to -1.
    /// </summary>
    private static int fubenId = -1;
    
    /// <summary>
    /// Deployments counted during the current guide. Deploy handlers use it to choose the next
    /// handPos1 point.
    /// </summary>
    private static int soldierDeployed = 0;
       
    /// <summary>
    /// Progress counter shared by every chapter. Each opening raises it from 0 to 1, and each
    /// handler acts only at the step values it tests before incrementing it. Chapter 0 example: 1
    /// after the opening, 2 after the click area, then 3, 4 and 5 across the first demo round.
    /// </summary>
    private static int step = 0;
    
    private static bool isGuideStarted = false;
    
    public static bool IsGuideStarted
    {
        get { return isGuideStarted; }
    } 
    
    /// <summary>
    /// Set when the click area or a chapter 0 background click is accepted, so further background
    /// clicks are ignored. It is cleared only by the 2-second timers scheduled in
    /// OnClickAreaClicked, Chapter1Step4 and Chapter1Step7.
    /// </summary>
    private static bool waitingClickThre = false;
    
    /// <summary>
    /// Holds the three attackers spawned by OnClickAreaClicked. Only the first one is given orders
    /// and matched in OnUnderAttack.
    /// </summary>
    private static List<Soldier> DummySoldiers = new List<Soldier>();
    
    /// <summary>
    /// Ground position (x, z) of the first dummy, recorded in the step 2 round. OnUnderAttack sends
    /// the dummy back here after each approach.
    /// </summary>
    private static Vector2 originalPos = Vector2.zero;
    
    /// <summary>
    /// Only stores the id. Call it before StartGuide, which reads it.
    /// </summary>
    public static void SetFubenId(int id)
    {
        fubenId = id;
    }
    
    /// <summary>
    /// Created by InitPanel in chapter 0 and destroyed by StopGuide. Chapter 0 handlers and their
    /// timer callbacks call it directly, so it must exist while chapter 0 runs.
    /// </summary>
    public static FightGuidePanel Panel = null;
    
    /// <summary>
    /// Created by InitClickArea in chapter 0 and destroyed by StopGuide.
    /// </summary>
    public static FightGuideClickArea ClickArea = null;
    
    /// <summary>
    /// Five world points for the deployment hand. Openings use index 0, and deploy handlers later
    /// pick soldierDeployed % 5, so the fifth deployment wraps back to index 0.
    /// </summary>
    private static List<Vector3> handPos1 = new List<Vector3>
    {
        new Vector3(41.93744f, 4.097043f, -6.940769f),
        new Vector3(39.74404f, 4.097043f, -8.875064f),
        new Vector3(35.28811f, 4.097043f, -7.801664f),
        new Vector3(46.029f, 4.097043f, -7.887238f),
         new Vector3(40.2276f, 4.097043f, -4.596453f), 
    };
    
    /// <summary>
    /// Runs the opening for the stored chapter, then marks the guide as started. Chapters 1 to 4
    /// share StartFirstStep2 as their opening.
    /// </summary>
    public static void StartGuide()
    {
        if (fubenId > 5 || fubenId == -1)
        {
            return;
        }
        switch (fubenId)
        {
            case 0: StartFirstStep1(); break;
            case 1: StartFirstStep2(); break;
            case 2: StartFirstStep2(); break;
            case 3: StartFirstStep2(); break;
            case 4: StartFirstStep2(); break;
            case 5: StartFirstStep5(); break;
        }
        
        isGuideStarted = true;
    }
    
    /// <summary>
    /// Input locks read by other UI code. StartFirstStep3 and StartFirstStep4 set several of them,
    /// later handlers release single ones, and StopGuide clears all seven.
    /// </summary>
    public static bool DisableSigngleSelectSoldier = false;
    
    public static bool DisableDoubleSelectSoldier = false;
    
    public static bool ForceSupportSoldier = false;
    
    public static bool DisableSelectAllBtnSoldier = false;
    
    public static bool DisableDeselectBtnSoldier = false;
    
    public static bool DisableAutoAiBtn = false;
    
    public static bool DisableSupportSoldier = false;
    
    /// <summary>
    /// Returns the guide to idle: chapter id, step and deploy count, all input locks, tips and
    /// hand, GuideUtil markers, the dummy list, the panel and click area, and the FrontCamera
    /// depth. The null checks let it run for chapters that never created a panel, a click area or
    /// the camera.
    /// </summary>
    public static void StopGuide()
    {
        step = 0;
        
        fubenId = -1;

        soldierDeployed = 0;
 
        isGuideStarted = false;

        DisableSigngleSelectSoldier = false;
        DisableDoubleSelectSoldier = false;
        ForceSupportSoldier = false;
        DisableSelectAllBtnSoldier = false;
        DisableDeselectBtnSoldier = false;
        DisableAutoAiBtn = false;
        DisableSupportSoldier = false;

        FightCommonUI.Instance().ShowTips(false, string.Empty);
        
        FightCommonUI.Instance().ShowHand(false);

        GuideUtil.Clear();
        
        // Only empties the list. The spawned dummy soldiers are not destroyed here.
        DummySoldiers.Clear();
        
        if (Panel != null)
        {
            GameObject.Destroy(Panel.gameObject);
        }
        
        if (ClickArea != null)
        {
            GameObject.Destroy(ClickArea.gameObject);            
        }
        
        // Depth 2 is restored here. StartFirstStep1 raises it to 11, so during chapter 0 this
        // camera draws after cameras with a lower depth.
        Camera cam = null;
        GameObject go = GameObject.Find("MainCamera/FrontCamera");
        if (go != null)
        {
            cam = go.GetComponent<Camera>();
        }
        if (cam != null)
        {
            cam.depth = 2f;
        }
    }
    
    /// <summary>
    /// Chapters 1 to 4 share OnSoldierDeployed1, and chapter 5 has its own handler. Chapter 0
    /// ignores deployments.
    /// </summary>
    public static void OnSoldierDeployed(Soldier soldier)
    {
        if (!isGuideStarted)
        {
            return;
        }
        switch (fubenId)
        {
            case 1:
                OnSoldierDeployed1(soldier);
                break;
            case 2:
                OnSoldierDeployed1(soldier);
                break;
            case 3:
                OnSoldierDeployed1(soldier);
                break;
            case 4:
                OnSoldierDeployed1(soldier);
                break;
            case 5:
                OnSoldierDeployed5(soldier);
                break;
        }
    }
    
    /// <summary>
    /// Only chapter 0 reacts to an enemy death.
    /// </summary>
    public static void OnEnemyDead(Soldier soldier)
    {
        if (!isGuideStarted)
        {
            return;
        }
        switch (fubenId)
        {    
            case 0:
                OnEnemyDead1(soldier);
                break;
        }  
    }
    
    public static void OnSelectAllSoldier()
    {
    }
    
    /// <summary>
    /// Targeting anything while a guide runs ends it at once.
    /// </summary>
    public static void OnTargeted()
    {
        if (!isGuideStarted)
        {
            return;
        }
        
        StopGuide();
    }
    
    /// <summary>
    /// Ends the guide without checking isGuideStarted. StopGuide copes when nothing is running.
    /// </summary>
    public static void OnAutoAiClicked()
    {
        StopGuide();
    }
    
    /// <summary>
    /// Only chapter 5 reacts to the support button.
    /// </summary>
    public static void OnSupportSoldierClick()
    {
        if (!isGuideStarted)
        {
            return;
        }
        switch (fubenId)
        {
            case 5:
                OnSupportSoldierClick5();
                break;
        }
    }
    
    public static void OnSelectSoldier()
    {
    }
    
    public static void OnSelectAllBtnClick()
    {
    }
    
    /// <summary>
    /// Chapters 1 to 5 all route here to OnSoldierSelected1, which acts only at step 1.
    /// </summary>
    public static void OnSoldierSelected()
    {
        if (!isGuideStarted)
        {
            return;
        }
        switch (fubenId)
        {
            case  1: OnSoldierSelected1(); break;
            case  2:OnSoldierSelected1(); break;
            case  3:OnSoldierSelected1(); break;
            case  4:OnSoldierSelected1(); break;
            case  5:OnSoldierSelected1(); break;
        }
    }
    
    /// <summary>
    /// The soldier argument is not used. In chapters 1 to 5, running out of soldiers points the
    /// player at auto battle.
    /// </summary>
    public static void OnNoSoldierForDeploy(Soldier soldier)
    {
        if (!isGuideStarted)
        {
            return;
        }
        switch (fubenId)
        {
            case  1: OnNoSoldierForDeploy1(); break;
            case 2: OnNoSoldierForDeploy1(); break;
            case 3: OnNoSoldierForDeploy1(); break;
            case 4: OnNoSoldierForDeploy1(); break;
            case 5: OnNoSoldierForDeploy1(); break;
        }
    }
    
    /// <summary>
    /// Opens chapter 0. It hides chapter-specific UI and relabels the return button. It raises the
    /// FrontCamera depth, puts defenders into WaitCommand, shows the panel prompt, and places the
    /// click area and hand on one ground point.
    /// </summary>
    private static void StartFirstStep1()
    {
        UtilLog.LogWarning("Chapter 1");
        step++;
        FightCommonUI.Instance().HideElementsForChapter1();
        FightCommonUI.Instance().SetReturnText("跳过引导");
        
        Camera cam = null;
        GameObject go = GameObject.Find("MainCamera/FrontCamera");
        if (go != null)
        {
            cam = go.GetComponent<Camera>();
        }
        if (cam != null)
        {
            cam.depth = 11f;
        }
        
        // WaitCommand is the state shown in the first demo round. Chapter1Step4 and Chapter1Step7
        // later switch the defenders to Defense and then Attack.
        foreach (Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
        {
            soldier.SetCommandState(SoldierCommandState.WaitCommand);
            soldier.UpdateDefenseOrder();
        }
        
        InitPanel();
        Panel.SetText("点击此处投下我方部队！");
        
        InitClickArea();
        // The click area and the hand share this point, so the prompt marks the spot to click. The
        // second argument is 8f.
        ClickArea.SetProperties(new Vector3(26.5389f, 4.097043f, -14.36242f), 8f);
        
        GuideUtil.PutHandGuideAtPos(new Vector3(26.5389f, 4.097043f, -14.36242f), "once");
        
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
    }
    
    /// <summary>
    /// Handles the chapter 0 click area. It checks no step, so every accepted click spawns three
    /// more dummies and increments step.
    /// </summary>
    public static void OnClickAreaClicked()
    {
        if (!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        step++;
        
        // Blocks background clicks until the 2-second timer below clears them. This leaves the
        // caption, which appears after 1 second, up for a moment first.
        waitingClickThre = true;
        // Spawns level 3 s011 dummies with that level's hp, stepped diagonally by 1.5. For
        // example, i = 0 lands at (21.5389, -14.36242) and i = 2 at (24.5389, -11.36242).
        for (int i = 0; i < 3; i ++) 
        {
            DummySoldiers.Add(SoldierUtil.NewAttackSoldier(string.Format("Dummy_{0}", i), "s011", 3, ArmyNatureInfo.GetHp(UtilString.GetIdFromTypeLevel("s011", 3)), new Vector2(21.5389f + i * 1.5f, -14.36242f + i * 1.5f)));
        }
        
        string selectedSoldierType = FightCommonUI.Instance().GetSelectedSoldier();
        // Deploys the currently selected soldier type at ground point (55, 55).
        FightCtrl.instance.fightLogic.DeploySoldier(selectedSoldierType, new Vector2(55, 55));

        Panel.SetText(string.Empty);
        GuideUtil.HideHand();
        MainCamera.Instance.StartEaseOutMove(new Vector3(-0.5057399f, 60.99997f, -25.08591f), 1f);
        Panel.SetTextPos(new Vector3(-100, 145  , 0));
        
        TimeManager.RunAfterTime(1f, delegate(object o)
        {
            Panel.SetText("待命，原地待命，小范围内的攻击敌军。");
        });    
        
        TimeManager.RunAfterTime(2f, delegate(object o)
        {
            waitingClickThre = false;
        });
    }
    
    /// <summary>
    /// Starts one chapter 0 demo round at steps 2, 5 and 8. It advances the step, clears the panel
    /// text, moves the camera and sends the first dummy toward the first defender. OnUnderAttack
    /// then closes the round when that dummy is hit.
    /// </summary>
    public static void OnFightGuideBgClicked()
    {
        if (!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        
        if (step != 2 && step != 5 && step != 8)
        {
            return;
        }
        
        if (waitingClickThre)
        {
            return;
        }
        
        // Set before any branch and not cleared in this method. A second click stays ignored until
        // Chapter1Step4 or Chapter1Step7 schedules the clearing.
        waitingClickThre = true;
        
        if (step == 2)
        {
            step++;
            Panel.HideBg(false);
            Panel.SetText(string.Empty);
            MainCamera.Instance.StartEaseOutMove(new Vector3(-4.546284f, 68.91891f, -38.35207f), 1f);
            GuideUtil.HideHand();
            
            Soldier dummy = DummySoldiers[0];
            dummy.ShowSelection(true);
            // Recorded only in this first round. The rounds at steps 5 and 8 reuse it.
            originalPos = new Vector2(dummy.transform.position.x, dummy.transform.position.z);
            // Requires at least one defender. The first value in defenseSoldierMap is the target
            // in every round.
            Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
            dummy.GiveMoveOrder(new Vector2(target.transform.position.x, target.transform.position.z), false);
        }
        else if (step == 5)
        {
            step++; 
            
            // Reverses Chapter1Step4's highlight: the radar animation stops and its Plane children
            // return to the Default layer.
            if (FightRadar.instance != null)
            {
                FightRadar.instance.transform.Find("FightRadar").GetComponent<Animator>().enabled = false;
                
                foreach (Transform t in FightRadar.instance.GetComponentsInChildren<Transform>())
                {
                    if (t.name.StartsWith("Plane"))
                    {
                        t.gameObject.layer = LayerMask.NameToLayer("Default");
                    }
                }
            }
            
            // Shrinks each defender's state icon to 0.01 at height 4.5, removes its pulsing
            // TweenAlpha and moves it to UI_2. This undoes the enlargement made in the previous
            // step.
            foreach (Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
            {
                soldier.commandStateIcon.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                soldier.commandStateIcon.localPosition = new Vector3(0f, 4.5f, 0f);
                TweenAlpha alpha = soldier.commandStateIcon.GetComponent<TweenAlpha>();
                if (alpha != null)
                {
                    GameObject.Destroy(alpha);
                }
                soldier.commandStateIcon.gameObject.layer = LayerMask.NameToLayer("UI_2");
            }

            Panel.HideBg(false);
            Panel.SetText(string.Empty);
            MainCamera.Instance.StartEaseOutMove(new Vector3(-4.546284f, 68.91891f, -38.35207f), 1f);
            GuideUtil.HideHand();
            
            Soldier dummy = DummySoldiers[0];
            dummy.ShowSelection(true);
            Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
            dummy.GiveMoveOrder(new Vector2(target.transform.position.x, target.transform.position.z), false);
        }
        else
        {
            // Step 8, the third round. It applies the same reset as step 5, this time undoing
            // Chapter1Step7's highlight, before sending the dummy again.
            step++; 
            
            if (FightRadar.instance != null)
            {
                FightRadar.instance.transform.Find("FightRadar").GetComponent<Animator>().enabled = false;
                
                foreach (Transform t in FightRadar.instance.GetComponentsInChildren<Transform>())
                {
                    if (t.name.StartsWith("Plane"))
                    {
                        t.gameObject.layer = LayerMask.NameToLayer("Default");
                    }
                }
            }
            
            foreach (Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
            {
                soldier.commandStateIcon.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                soldier.commandStateIcon.localPosition = new Vector3(0f, 4.5f, 0f);
                TweenAlpha alpha = soldier.commandStateIcon.GetComponent<TweenAlpha>();
                if (alpha != null)
                {
                    GameObject.Destroy(alpha);
                }
                soldier.commandStateIcon.gameObject.layer = LayerMask.NameToLayer("UI_2");
            }

            Panel.HideBg(false);
            Panel.SetText(string.Empty);
            MainCamera.Instance.StartEaseOutMove(new Vector3(-4.546284f, 68.91891f, -38.35207f), 1f);
            GuideUtil.HideHand();
            
            Soldier dummy = DummySoldiers[0];
            dummy.ShowSelection(true);
            Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];
            dummy.GiveMoveOrder(new Vector2(target.transform.position.x, target.transform.position.z), false);
        }
    }
    
    /// <summary>
    /// Closes a demo round when the first dummy is the soldier hit at step 3, 6 or 9. It advances
    /// the step, sends the dummy back to originalPos, and schedules the next state 6 seconds later.
    /// </summary>
    public static void OnUnderAttack(Soldier soldier)
    {
        if (!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }

        if (step != 3 && step != 6 && step != 9)
        {
            return;
        }
        
        // Casting both sides to UnityEngine.Object makes the comparison use Unity's equality
        // operator. Hits on any other soldier are ignored. DummySoldiers must already be filled.
        if ((Object)soldier != (Object)DummySoldiers[0])
        {
            return;
        }
        
        step++;
        soldier.GiveMoveOrder(originalPos, false);

        // A hit at step 3 gives 4 and the Defense demo. A hit at step 6 gives 7 and the Attack
        // demo. A hit at step 9 gives 10, which only hides the panel.
        if (step == 4)
        {
            TimeManager.RunAfterTime(6f, delegate(object o)
            {
                Chapter1Step4();
            });
        }
        else if (step == 7)
        {
            TimeManager.RunAfterTime(6f, delegate(object o)
            {
                Chapter1Step7();
            });
        }
        else if (step == 10)
        {
            TimeManager.RunAfterTime(6f, delegate(object o)
            {
                Chapter1Step10();
            });
        }


    }
    /// <summary>
    /// Runs from a 6-second timer, so it rechecks the guide state in case StopGuide ran in between.
    /// It then hides the panel to finish the demo.
    /// </summary>
    private static void Chapter1Step10()
    {
        if(!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        
        if (Panel != null)
        {
            Panel.Hide(false);
        }
    }
    
    /// <summary>
    /// Timer callback for the Attack demo. The step 7 check drops it if the guide stopped or moved
    /// on during the 6-second delay. It mirrors Chapter1Step4, but first clears FightRadar's map of
    /// entered soldiers and sets defenders to Attack.
    /// </summary>
    private static void Chapter1Step7()
    {
        if(!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        
        if (step != 7)
        {
            return;
        }           
        step ++;

        FightRadar.ClearEnteredSoldierMap();

        foreach (Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
        {
            soldier.SetCommandState(SoldierCommandState.Attack);
            soldier.UpdateDefenseOrder();
            // Enlarges the icon to 0.03 at height 7 and puts it on the FrontCamera layer. It
            // pulses with alpha ping-ponging between 0.5 and 1 over 0.5 seconds. The next
            // background click reverts these changes.
            soldier.commandStateIcon.localScale = new Vector3(0.03f, 0.03f, 0.03f);
            soldier.commandStateIcon.localPosition = new Vector3(0f, 7f, 0f);
            TweenAlpha alpha = TweenAlpha.Begin(soldier.commandStateIcon.gameObject, 0.5f, 0.5f);
            alpha.from = 0.5f;
            alpha.to = 1f;
            alpha.style = UITweener.Style.PingPong;
            soldier.commandStateIcon.gameObject.layer = LayerMask.NameToLayer("FrontCamera");
        }
        
        Panel.HideBg(true);
        
        // Restarts the radar animation and moves its Plane children to FrontCamera, the reverse of
        // the background-click handler.
        if (FightRadar.instance != null)
        {
            FightRadar.instance.transform.Find("FightRadar").GetComponent<Animator>().enabled = true;
            
            foreach (Transform t in FightRadar.instance.GetComponentsInChildren<Transform>())
            {
                if (t.name.StartsWith("Plane"))
                {
                    t.gameObject.layer = LayerMask.NameToLayer("FrontCamera");
                }
            }
        }

        MainCamera.Instance.StartEaseOutMove(new Vector3(-0.5057399f, 60.99997f, -25.08591f), 1f);
        
        TimeManager.RunAfterTime(1f, delegate(object o)
        {
            Panel.SetText("攻击，对进入警戒区的敌人发动攻击，追击目标，不死不休。");
        });        
            
        // Unblocks background clicks 2 seconds on, one second after the caption, so the step 8
        // round can start.
        TimeManager.RunAfterTime(2f, delegate(object o)
        {
            waitingClickThre = false;
        });
    }
    
    /// <summary>
    /// Timer callback for the Defense demo. At step 4 it advances to 5, switches defenders to
    /// Defense, and highlights their icons and the radar. It returns the camera, shows the caption
    /// after 1 second and unblocks clicks after 2 seconds for the step 5 round.
    /// </summary>
    public static void Chapter1Step4()
    {
        if(!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        
        if (step != 4)
        {
            return;
        }           
        step ++;

        foreach (Soldier soldier in SoldierUtil.defenseSoldierMap.Values)
        {
            soldier.SetCommandState(SoldierCommandState.Defense);
            soldier.UpdateDefenseOrder();
            soldier.commandStateIcon.localScale = new Vector3(0.03f, 0.03f, 0.03f);
            soldier.commandStateIcon.localPosition = new Vector3(0f, 7f, 0f);
            TweenAlpha alpha = TweenAlpha.Begin(soldier.commandStateIcon.gameObject, 0.5f, 0.5f);
            alpha.from = 0.5f;
            alpha.to = 1f;
            alpha.style = UITweener.Style.PingPong;
            soldier.commandStateIcon.gameObject.layer = LayerMask.NameToLayer("FrontCamera");
        }
        
        Panel.HideBg(true);
        
        if (FightRadar.instance != null)
        {
            FightRadar.instance.transform.Find("FightRadar").GetComponent<Animator>().enabled = true;
            
            foreach (Transform t in FightRadar.instance.GetComponentsInChildren<Transform>())
            {
                if (t.name.StartsWith("Plane"))
                {
                    t.gameObject.layer = LayerMask.NameToLayer("FrontCamera");
                }
            }
        }

        MainCamera.Instance.StartEaseOutMove(new Vector3(-0.5057399f, 60.99997f, -25.08591f), 1f);
        
        TimeManager.RunAfterTime(1f, delegate(object o)
        {
            Panel.SetText("防御，对进入警戒区的敌人发动攻击，不会追出警戒区。");
        });

        TimeManager.RunAfterTime(2f, delegate(object o)
        {
            waitingClickThre = false;
        });
    }

    /// <summary>
    /// The first selection after an opening (step 1) starts deployment. It moves to step 2, forces
    /// s001 as the selected type, clears tips and puts the hand on the first deployment point.
    /// </summary>
    private static void OnSoldierSelected1()
    {
        if (step != 1)
        {
            return;
        }
        step++;

        FightCommonUI.Instance().ShowHand(false);
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);

        FightCommonUI.Instance().setSelectedSoldier("s001");
        FightCommonUI.Instance().ShowTips(false, string.Empty);

        GuideUtil.PutHandGuideAtPos(handPos1[0], "once");
    }

    /// <summary>
    /// Deploys the selected soldier type at fixed point (41.20889, -5.63094), then clears the
    /// selection. Its single object parameter has the shape TimeManager callbacks take.
    /// </summary>
    private static void AutoDeploySoldier(System.Object param)
    {
        if (!isGuideStarted)
        {
            return;
        }
        FightCtrl.instance.DeploySoldier(FightCommonUI.Instance().GetSelectedSoldier(), new Vector2(41.20889f, -5.63094f));
        FightCommonUI.Instance().SetSelectSoldierToNull();
    }

    /// <summary>
    /// Counts deployments at step 2. While the deploy manager still has soldiers, the hand moves
    /// on: after the 1st deployment to handPos1[1], after the 5th back to handPos1[0]. When none
    /// are left it moves to step 3 and points at the auto-battle button, stopping the guide if that
    /// button is missing.
    /// </summary>
    private static void OnSoldierDeployed1(Soldier soldier)
    {
        if (step != 2)
        {
            return;
        }
        soldierDeployed++;

        if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
        {
            GuideUtil.PutHandGuideAtPos(handPos1[soldierDeployed % 5], "once");
            return;
        }

        step++;

        Transform aiButton = FightCommonUI.Instance().GetAutoAiButton();
        if (aiButton == null)
        {
            StopGuide();
            return;
        }
        GuideUtil.PutGuideOnUi(aiButton);
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
        GuideUtil.HideHand();
        
    }

    /// <summary>
    /// At step 2 it advances to 3 and puts the hand 1 unit above the first defender's hp bar as the
    /// attack target. The step is already advanced when an empty defender map stops the guide.
    /// </summary>
    private static void OnSelectSoldier1()
    {
        if (step != 2)
        {
            return;
        }
        step++;

        if (SoldierUtil.defenseSoldierMap.Count == 0)
        {
            StopGuide();
            return;
        }

        Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];

        FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");

        GuideUtil.PutHandGuideAtPos(new Vector3(target.transform.position.x, target.HpBar.transform.position.y + 1f, target.transform.position.z), "once");

        MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
    }

    

    /// <summary>
    /// Checks no step, so running out of soldiers at any stage points the player at auto battle. It
    /// stops the guide if the button is missing.
    /// </summary>
    private static void OnNoSoldierForDeploy1()
    {
        Transform aiButton = FightCommonUI.Instance().GetAutoAiButton();
        if (aiButton == null)
        {
            StopGuide();
            return;
        }
        FightCommonUI.Instance().ShowHand(false);
        GuideUtil.PutGuideOnUi(aiButton);
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
        GuideUtil.HideHand();
        
    }

    /// <summary>
    /// In chapter 0 an enemy death hides the panel. One second later, every building's hp is set to
    /// 0.
    /// </summary>
    private static void OnEnemyDead1(Soldier soldier)
    {
        if(!isGuideStarted)
        {
            return;
        }
        if (fubenId != 0)
        {
            return;
        }
        
        if (Panel != null)
        {
            Panel.Hide(false);
        }
        TimeManager.RunAfterTime(1f, delegate(object o)
        {
            DestoryAllBuilding();
        });
    }

    /// <summary>
    /// Returns true only for a running chapter 0, after scheduling the same building teardown as
    /// OnEnemyDead1 one second later. Other cases return false and schedule nothing.
    /// </summary>
    public static bool OnSkipGuide()
    {
        if (!isGuideStarted)
        {
            return false;
        }
        if (fubenId != 0)
        {
            return false;
        }
        
        TimeManager.RunAfterTime(1f, delegate(object o)
        {
            DestoryAllBuilding();
        });
        
        return true;
    }

    /// <summary>
    /// Rechecks isGuideStarted because it runs from delayed callbacks. It iterates a copy of the
    /// building values, so the loop is unaffected if setting Hp changes fightBuildingMap.
    /// </summary>
    public static void DestoryAllBuilding()
    {
        if (!isGuideStarted)
        {
            return;
        }

        foreach (FightBuilding building in new List<FightBuilding>(FBManager.Instance().fightBuildingMap.Values))
        {
            building.Hp = 0;
        }
    }

    /// <summary>
    /// Opening shared by chapters 1 to 4. It moves step from 0 to 1, resets the camera and shows
    /// the hand and the pick-a-soldier tip. OnSoldierSelected1 continues from there.
    /// </summary>
    private static void StartFirstStep2()
    {
        UtilLog.LogWarning("Chapter 2");
        step++;
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
        FightCommonUI.Instance().ShowHand(true);
        FightCommonUI.Instance().ShowTips(true, "点击选择兵种");
    }

    /// <summary>
    /// Works at step 1. The soldierDeployed &lt; 5 bound keeps the direct handPos1 index between 1
    /// and 4. At the fifth deployment, or once the deploy manager runs out, it re-enables double
    /// select, moves to step 2, clears the selection and hides the list and frame.
    /// </summary>
    private static void OnSoldierDeployed2(Soldier soldier)
    {
        if (step != 1)
        {
            return;
        }
        soldierDeployed++;

        if (soldierDeployed < 5 && !FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
        {
            GuideUtil.PutHandGuideAtPos(handPos1[soldierDeployed], "once");
            return;
        }

        DisableDoubleSelectSoldier = false;
        step++;
        FightCommonUI.Instance().SetSelectSoldierToNull();
        FightCommonUI.Instance().HideSoldierList();
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().ShowTips(true, "双击选中所有机枪兵");

        // A double-tap hand placed 1 unit above the hp bar of the soldier just deployed.
        GuideUtil.PutHandGuideAtPos(new Vector3(soldier.transform.position.x, soldier.HpBar.transform.position.y + 1f, soldier.transform.position.z), "double");
    }

    /// <summary>
    /// At step 2 it advances to 3 and points the hand above the first defender as the target. An
    /// empty defender map stops the guide after the step has already moved.
    /// </summary>
    private static void OnSelectAllSoldier2()
    {
        if (step != 2)
        {
            return;
        }
        step++;

        if (SoldierUtil.defenseSoldierMap.Count == 0)
        {
            StopGuide();
            return;
        }

        Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];

        FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");

        GuideUtil.PutHandGuideAtPos(new Vector3(target.transform.position.x, target.HpBar.transform.position.y + 1f, target.transform.position.z), "once");

        MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
    }

    /// <summary>
    /// Opening that forces s001 as the selected type and puts the hand on the first point. It locks
    /// single, double, select-all and deselect selection. OnSoldierDeployed3 later releases
    /// select-all.
    /// </summary>
    private static void StartFirstStep3()
    {
        UtilLog.LogWarning("Chapter 3");
        step++;
        FightCommonUI.Instance().HideElementsForChapter3();
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);

        FightCommonUI.Instance().setSelectedSoldier("s001");
        FightCommonUI.Instance().ShowTips(false, string.Empty);

        GuideUtil.PutHandGuideAtPos(handPos1[0], "once");

        DisableSigngleSelectSoldier = true;
        DisableDoubleSelectSoldier = true;
        DisableSelectAllBtnSoldier = true;
        DisableDeselectBtnSoldier = true;
    }

    /// <summary>
    /// Counts deployments at step 1 and cycles the hand through handPos1 by soldierDeployed % 5.
    /// After the last soldier it moves to step 2, unlocks select-all and points at that button,
    /// stopping the guide if the button is missing.
    /// </summary>
    private static void OnSoldierDeployed3(Soldier soldier)
    {
        if (step != 1)
        {
            return;
        }
        soldierDeployed++;

        if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
        {
            GuideUtil.PutHandGuideAtPos(handPos1[soldierDeployed % 5], "once");
            return;
        }

        step++;

        DisableSelectAllBtnSoldier = false;
        Transform selectAllBtn = FightCommonUI.Instance().GetSelectAllButton();

        if (selectAllBtn == null)
        {
            StopGuide();
            return;
        }


        GuideUtil.PutGuideOnUi(selectAllBtn);
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().HideSoldierList();
        FightCommonUI.Instance().ShowTips(true, "点击全选按钮选中所有士兵");
        GuideUtil.HideHand();
    }

    /// <summary>
    /// At step 2 it removes the UI guide marker, advances to 3 and points the hand at the first
    /// defender. An empty defender map stops the guide.
    /// </summary>
    private static void OnSelectAllBtnClick3()
    {
        if (step != 2)
        {
            return;
        }

        GuideUtil.Hide2D();
        step++;

        if (SoldierUtil.defenseSoldierMap.Count == 0)
        {
            StopGuide();
            return;
        }

        Soldier target = new List<Soldier>(SoldierUtil.defenseSoldierMap.Values)[0];

        FightCommonUI.Instance().ShowTips(true, "点击选择目标，进攻吧。");

        GuideUtil.PutHandGuideAtPos(new Vector3(target.transform.position.x, target.HpBar.transform.position.y + 1f, target.transform.position.z), "once");

        MainCamera.Instance.StartEaseOutMove(new Vector3(-3.275255f, 61f, -15.5852f), 1f);
    }

    /// <summary>
    /// Like StartFirstStep3, but it forces no soldier type and also locks the auto-battle button.
    /// </summary>
    private static void StartFirstStep4()
    {
        UtilLog.LogWarning("Chapter 4");
        step++;
        FightCommonUI.Instance().HideElementsForChapter4();
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);

        FightCommonUI.Instance().ShowTips(false, string.Empty);

        GuideUtil.PutHandGuideAtPos(handPos1[0], "once");

        DisableSigngleSelectSoldier = true;
        DisableDoubleSelectSoldier = true;
        DisableSelectAllBtnSoldier = true;
        DisableDeselectBtnSoldier = true;
        DisableAutoAiBtn = true;
    }

    /// <summary>
    /// Mirrors OnSoldierDeployed3, but after the last soldier it unlocks the auto-battle button and
    /// points at it instead.
    /// </summary>
    private static void OnSoldierDeployed4(Soldier soldier)
    {
        if (step != 1)
        {
            return;
        }
        soldierDeployed++;

        if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
        {
            GuideUtil.PutHandGuideAtPos(handPos1[soldierDeployed % 5], "once");
            return;
        }
        
        step++;

        DisableAutoAiBtn = false;
        Transform aiButton = FightCommonUI.Instance().GetAutoAiButton();
        if(aiButton == null)
        {
            StopGuide();
            return;
        }
        GuideUtil.PutGuideOnUi(aiButton);
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().HideSoldierList();
        FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
        GuideUtil.HideHand();
        
    }
    /// <summary>
    /// Locks the auto-battle button again.
    /// </summary>
    private static void OnAutoAiClicked4()
    {
        DisableAutoAiBtn = true;     
    }
    /// <summary>
    /// Chapter 5 opening: it points at the support button. If that button is missing or inactive in
    /// the hierarchy, the guide stops straight away.
    /// </summary>
    private static void StartFirstStep5()
    {
        UtilLog.LogWarning("Chapter 5");
        step++;
        
        FightCommonUI.Instance().HideSelectFrame();
             
        ForceSupportSoldier = false;
        
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
        
        FightCommonUI.Instance().ShowHand(false);
        
        Transform supportSoldierBtn = FightCommonUI.Instance().GetYuanBingButton();
        if (supportSoldierBtn == null || !supportSoldierBtn.gameObject.activeInHierarchy)
        {
            StopGuide();      
            return;
        }
        
        GuideUtil.PutGuideOnUi(supportSoldierBtn);        
        FightCommonUI.Instance().ShowTips(true, "您可以呼叫援军进入战场协助您作战！");
        GuideUtil.HideHand();
    }

    /// <summary>
    /// Same flow as OnSoldierDeployed1 at step 2, except soldierDeployed is not incremented here.
    /// The hand index therefore stays at its current value.
    /// </summary>
    private static void OnSoldierDeployed5(Soldier soldier)
    {
        if (step != 2)
        {
            return;
        }

        if (!FightCtrl.instance.fightLogic.deployManager.HasNoMoreSoldier())
        {
            GuideUtil.PutHandGuideAtPos(handPos1[soldierDeployed % 5], "once");
            return;
        }

        step++;
        
        Transform aiButton = FightCommonUI.Instance().GetAutoAiButton();
        if (aiButton == null)
        {
            StopGuide();
            return;
        }
        GuideUtil.PutGuideOnUi(aiButton);
        FightCommonUI.Instance().HideSelectFrame();
        FightCommonUI.Instance().ShowTips(true, "点击自动战斗开始自动攻击");
        GuideUtil.HideHand();
    }
    
    /// <summary>
    /// At step 1 it locks further support calls, moves to step 2, clears tips and hands over to
    /// deployment at handPos1[0]. OnSoldierSelected1 also acts at step 1 in chapter 5, so whichever
    /// event arrives first takes the step.
    /// </summary>
    private static void OnSupportSoldierClick5()
    {
        if (step != 1)
        {
            return;
        }
        
        DisableSupportSoldier = true;
        
        step++;
        
        FightCommonUI.Instance().ShowTips(false, string.Empty);
        
        MainCamera.Instance.StartEaseOutMove(new Vector3(3.617887f, 61.00001f, -43.01886f), 1f);
        
        GuideUtil.PutHandGuideAtPos(handPos1[0], "once");
    }
    
    /// <summary>
    /// Locks the auto-battle button again.
    /// </summary>
    private static void OnAutoAiClicked5()
    {
        DisableAutoAiBtn = true;     
    }

    /// <summary>
    /// Instantiates the UI/Panels/FightGuide prefab under the stretch panel and attaches a fresh
    /// FightGuidePanel. It calls Init before any caller sets text.
    /// </summary>
    private static void InitPanel()
    {
        string panelName = "FightGuide";
        string path = "UI/Panels/" + panelName;

        Transform t = UIManager.InstantiateToAnyParent(path, "/UIRoot/Camera/Stretch/StretchPanel", panelName);

        Panel = t.gameObject.AddComponent<FightGuidePanel>();
        Panel.Init();
    }

    /// <summary>
    /// Instantiates the ClickArea widget on the FrontCamera layer and attaches FightGuideClickArea.
    /// Its position and size come from a later SetProperties call.
    /// </summary>
    private static void InitClickArea()
    {
        GameObject clickAreaPrefab = AssetManager.GetAsset("Widget/ClickArea.prefab") as GameObject;
        GameObject clickAreaGo = GameObject.Instantiate(clickAreaPrefab) as GameObject;
        clickAreaGo.layer = LayerMask.NameToLayer("FrontCamera");
        ClickArea = clickAreaGo.AddComponent<FightGuideClickArea>();
    }

    private static void DestroyPanel()
    {

    }
}
