/*
 * Runs a scripted tutorial battle: dialog lines from TeachFightGuideData are shown first, then
 * GuideStep objects built from a list of step type ids run one at a time. NewFightGuide stores the
 * single live guide in the static instance field. The static On... hooks use that field to pass
 * player orders and battle events to the current step, stopping the step when it rejects the
 * event. HeartBeat is polled each tick and moves through phases in order: wait for StartFight,
 * open the first dialog, wait while dialogs remain, start the guide once guideWaitTime has passed,
 * then tick the current step or replace it when it finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeachFightGuide
{
    public static TeachFightGuide instance = null;

    /// <summary>
    /// Starts at -1 so that the first GetNextDialog increment lands on index 0.
    /// </summary>
    private int dialogIdx = -1;

    private int guideId;

    private float startGuideTime;

    private float startFightTime;
    
    private float startDialogTime;

    private bool isDialogEnd;

    private float guideWaitTime;

    /// <summary>
    /// Starts at -1 for the same reason: NextStep increments before it reads stepList.
    /// </summary>
    private int currStepNum = -1;

    private List<string> dialogList = new List<string>();

    private List<int> stepList = new List<int>();

    private GuideStep currStep;

    /// <summary>
    /// Each static hook does nothing while no guide or step exists. A false result means the action
    /// did not fit the current step, which is then stopped.
    /// </summary>
    public static void OnSelectOneTypeSoldier(string type)
    {
        if (instance == null || instance.currStep == null)
        {
            return;
        }

        if (!instance.currStep.OnSelectOneTypeSoldier(type))
        {
            instance.currStep.Stop();
        }
    }

    public static void OnSelectAllSoldier()
    {
        if (instance == null || instance.currStep == null)
        {
            return;
        }

        bool success = instance.currStep.OnSelectAllSoldier();
        if (!success)
        {
            instance.currStep.Stop();
        }
    }

    public static void OnGiveChaseAttackSoldierOrder(Soldier soldier)
    {
        if (instance == null || instance.currStep == null)
        {
            return ;
        }

        bool success = instance.currStep.OnGiveChaseAttackSoldierOrder(soldier);
        if (!success)
        {
            instance.currStep.Stop();
        }
        
    }

    public static void OnGiveAttackBuildOrder(FightBuilding fb)
    {
        if (instance == null || instance.currStep == null)
        {
            return ;
        }

        bool success = instance.currStep.OnGiveAttackBuildOrder(fb);
        if (!success)
        {
            instance.currStep.Stop();
        }
    }

    public static void OnBuildDestroy(FightBuilding fb)
    {
        if (instance == null || instance.currStep == null)
        {
            return ;
        }

        bool success = instance.currStep.OnBuildDestroy(fb);
        if (!success)
        {
            instance.currStep.Stop();
        }
    }

    public static void OnSoldierDead(Soldier soldier)
    {
        if (instance == null || instance.currStep == null)
        {
            return ;
        }

        bool success = instance.currStep.OnSoldierDead(soldier);
        if (!success)
        {
            instance.currStep.Stop();
        }
    }

    public void OnDialogButtonClicked()
    {
        ShowNextDialog();
    }

    /// <summary>
    /// The "dialog" entry is an object[] whose items are converted to strings. If the key is absent
    /// the list stays empty, and IsDialogFinish then reports true straight away.
    /// </summary>
    private void InitDialogList()
    {
        var info = TeachFightGuideData.GetValueByKey(guideId, "dialog");
        UtilLog.LogDebug("DialogList:" + dialogList);
        if (info != null)
        {
            foreach (var d in (object[])info)
            {
                dialogList.Add(Convert.ToString(d));
            }
        }
    }

    /// <summary>
    /// The "stepList" entry is an object[] of step type ids. The step state is reset so that the
    /// first NextStep call starts at index 0.
    /// </summary>
    private void InitStepList()
    {
        var info = TeachFightGuideData.GetValueByKey(guideId, "stepList");
        if (info != null)
        {
            foreach (var c in (object[])info)
            {
                stepList.Add(Convert.ToInt32(c));
            }
        }
        currStepNum = -1;
        currStep = null;
    }

    public void Init(int guideId)
    {
        this.guideId = guideId;
        InitDialogList();
        InitStepList();
    }

    /// <summary>
    /// Replaces the static instance, so events from then on go only to this new guide.
    /// </summary>
    public static TeachFightGuide NewFightGuide(int guideId)
    {
        instance = new TeachFightGuide();
        instance.Init(guideId);

        return instance;
    }

    /// <summary>
    /// Called from HeartBeat once the dialogs are done and the wait has passed. It fixes
    /// startGuideTime, so HeartBeat does not enter this phase again.
    /// </summary>
    public void StartGuide()
    {
        startGuideTime = Time.realtimeSinceStartup;
        FightCommonUI.Instance().OnlyShowThreeBtn();
        currStep = NextStep();
        if (currStep != null)
        {
            currStep.Start();
        }
    }

    public void StartFight()
    {
        startFightTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Returns null once the list is used up. With two ids, successive calls give step 0, step 1
    /// and then null; after that currStepNum keeps growing and every call returns null.
    /// </summary>
    private GuideStep NextStep()
    {
        currStepNum++;
        if (currStepNum >= stepList.Count)
        {
            return null;
        }

        int type = stepList[currStepNum];

        currStep = GuideStep.MakeGuideStep(type);

        return currStep;
    }

    /// <summary>
    /// The index is advanced even when no line remains, so IsDialogFinish stays true afterwards.
    /// </summary>
    private string GetNextDialog()
    {
        dialogIdx++;

        if (IsDialogFinish())
        {
            return null;
        }

        return dialogList[dialogIdx];
    }

    /// <summary>
    /// An empty or missing list counts as finished, so a guide without dialogs never pauses the
    /// fight.
    /// </summary>
    public bool IsDialogFinish()
    {
        return dialogList == null || dialogList.Count == 0 || dialogIdx  >= dialogList.Count;
    }

    /// <summary>
    /// The shown dialog is cleared first. When no line is left nothing new opens, which ends the
    /// pause that IsPaused reports.
    /// </summary>
    private void ShowNextDialog()
    {
        FightDialog.Clear();
        string nextDialog = GetNextDialog();
        if (nextDialog != null)
        {
            FightDialog.ShowMMDialog(null, OnDialogButtonClicked, nextDialog);
        }
    }

    /// <summary>
    /// startDialogTime is set even when there is no first line, so HeartBeat moves past this phase
    /// on the next tick.
    /// </summary>
    private void StartDialog()
    {
        string nextDialog = GetNextDialog();
        if (nextDialog != null)
        {
            UtilLog.LogDebug("StartDialog " + nextDialog);
            FightDialog.ShowMMDialog(null, OnDialogButtonClicked, nextDialog);
        }
        startDialogTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Zero timestamps act as "not yet happened" markers for each phase. Each return ends the tick,
    /// so a tick advances by at most one phase before the step handling.
    /// </summary>
    public void HeartBeat()
    {
        if (startFightTime == 0)
        {
            return;
        }

        if (startDialogTime == 0)
        {
            StartDialog();
            return;
        }

        if (!IsDialogFinish())
        {
            return;
        }        

        if (startGuideTime == 0)
        {
            // The guide starts only once guideWaitTime seconds of real time have passed since
            // StartFight.
            if (Time.realtimeSinceStartup - startFightTime >= guideWaitTime)
            {
                StartGuide();
            }
            return;
        }

        if (currStep == null)
        {
            return;
        }

        // A finished step is stopped before the next one is built. When the list runs out,
        // currStep becomes null and every later tick returns at the null check above.
        if (currStep.IsFinish())
        {
            currStep.Stop();
            currStep = NextStep();
            if (currStep == null)
            {
                return;
            }
            currStep.Start();
        }
        else
        {
            currStep.HeartBeat();
        }
    }
}
