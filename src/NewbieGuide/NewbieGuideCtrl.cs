/*
 * Drives the newbie guide as a step machine held in static state. Awake marks the state Init and
 * asks the server for progress. Each reply arrives through UpdateGuide, which either starts the
 * next step by SendMessage to an OnStartStep_N handler or, once the guide is finished, clears it,
 * reloads the scene and opens the normal UI. FinishStep reports the current step back to the
 * server. Guide components call the OnCmd methods by name through SendCommand.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NewbieGuide
{
    public class NewbieGuideCtrl : MonoBehaviour
    {
        public enum GuideState
        {
            None, // 从未开始过新手引导
            Init,  // 新手引导管理器初始化
            Run,  // 新手引导正在开始或运行中
            Finished // 新手引导已经结束
        }

        private static NewbieGuideCtrl mInstance;
        /// <summary>
        /// Static, so it outlives the guide object destroyed in Clear; IsRunningGuide and
        /// HaveInitedNewbieGuide read it.
        /// </summary>
        private static GuideState guideState;
        /// <summary>
        /// Set to -1 until the first StartStep, and again by Clear.
        /// </summary>
        static int guideStep = -1;
        /// <summary>
        /// Detached from the guide object in OnCmdKeepBase and destroyed in OnEndNewbieFight.
        /// </summary>
        private static GameObject mainCityBase; //新手引导中结束扫描闪动效果的主基地

        void Awake()
        {
            // Only the latest instance is kept, and the static entry points do nothing while it is
            // null.
            mInstance = this;
            guideState = GuideState.Init;
            NewbieGuideRpc.RefreshNewbieGuide();
        }

        void OnEnable()
        {
            // GetEventOrder(100) gives 900, the order used both to register and to unregister the
            // tap handler.
            int eventOrder = GetEventOrder(100);
            FingerManager.RegisterEvent(FingerManager.GestureType.Tap, eventOrder, ShieldTap);
        }

        void OnDisable()
        {
            int eventOrder = GetEventOrder(100);
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, eventOrder);
        }

        bool ShieldTap(object param)
        {
            return true;
        }

        void StartStep(int step)
        {
            UtilLog.LogNormal("start newbie guide step:" + step);
            // Recorded before dispatch, so FinishStep and the logs see the new step even from
            // inside the handler.
            guideStep = step;

            string methodName = "OnStartStep_" + step;
            SendMessage(methodName);
        }

        void StopStep(int step)
        {
            UtilLog.LogNormal("stop newbie guide step:" + step);

            // From step 5 on, stopping sends the finish record instead of calling an OnStopStep_N
            // handler.
            if (step >= 5)
            {
                NewbieGuideRpc.SendFinish(step);
            }
            else
            {
                string methodName = "OnStopStep_" + step;
                SendMessage(methodName);
            }
        }

        void OnUpdateGuide(int step, Dictionary<string, object> dataMap)
        {
            // Updates for steps behind the current one are ignored. With guideStep at 3, a reply
            // for step 2 changes nothing, while a reply for step 3 starts step 4.
            if (step < guideStep)
            {
                return;
            }

            int finishTime = 0;
            if (dataMap.ContainsKey("finishTime"))
                finishTime = (int)(long)dataMap["finishTime"];
            // A finish time, or any step of 5 or more, ends the guide; step 2 with finishTime 0
            // starts step 3 instead.
            if (finishTime > 0 || step >= 5)
            {
                // Both branches clear the guide and reload the scene, but only a guide that was
                // running or already finished also opens the full UI and mission views.
                if(guideState != GuideState.Run && guideState != GuideState.Finished)
                {
                    // Clear resets guideState to None, so Finished must be set after it.
                    Clear();
                    guideState = GuideState.Finished;
                    Main.ClearUserData();
                    Main.InitSceneMain();
                }
                else
                {
                    Clear();
                    guideState = GuideState.Finished;
                    Main.ClearUserData();
                    Main.InitSceneMain();
                    //UI全部开放
                    MainInfo.JustUnActive();
                    BaseMissionGuide.ShowNewbieGuideFrame();
                    MainSceneAccesories.Instance.NewbieShowMission();

                    if (!SevenDaysEvent.Instance)
                        Main.AddModule(typeof(SevenDaysEvent), "Seven Days Event");
                }
            }
            else
            {
                // Run is set before StartStep, so step handlers see IsRunningGuide as true.
                guideState = GuideState.Run;
                StartStep(step + 1);
            }
        }

        public static void UpdateGuide(int step, Dictionary<string, object> dataMap)
        {
            if (mInstance == null)
            {
                UtilLog.LogNormal("no instance when update newbie guide");
                return;
            }
            mInstance.OnUpdateGuide(step, dataMap);
        }

        public static void Init()
        {
            // Gets or creates the guide panel and adds the controller and step components to it;
            // the controller's Awake then requests guide progress.
            Transform newbieUI = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", "NewbieGuide", "UI/Panels/NewbieGuide/NewbieGuidePanel");
            Component comp = newbieUI.gameObject.AddComponent<NewbieGuideCtrl>();
            Component cont = newbieUI.gameObject.AddComponent<NewbieGuideStep>();
        }

        public static void Clear()
        {
            // Removes any tap and drag handlers at order 1, the order NGTapDeleteUI uses for taps.
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
            FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 1);
            FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 1);
            FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 1);

            NewbieFight.ClearScene();

            if (mInstance != null)
            {
                // Destroying the guide object takes the controller and its step component with it.
                Destroy(mInstance.gameObject);
            }
            guideState = GuideState.None;
            // Back to -1, so the next update for any step of 0 or more passes the step check in
            // OnUpdateGuide.
            guideStep = -1;
            //删除新手引导相关图片资源
            Transform UIRenwu = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7");
            if (UIRenwu != null)
            {
                //如果存在新手引导图片，则删除
                Transform newbieframe = UIRenwu.Find("NewbieGuideFrame");
                if (newbieframe != null)
                    Destroy(newbieframe.gameObject);
            }

        }

        public static bool HaveInitedNewbieGuide()
        {
            if (guideState == GuideState.None)
            {
                return false;
            }
            // Init means no server update has been handled yet; this is logged as an exception and
            // treated as not inited.
            if (guideState == GuideState.Init)
            {
                UtilLog.LogException("HaveInitedNewbieGuide exception");
                return false;
            }
            return true;
        }

        public static bool IsRunningGuide()
        {
            return guideState == GuideState.Run;
        }

        public static NewbieGuideCtrl Instance
        {
            get
            {
                return mInstance;
            }
        }

        public static void FinishStep(object args)
        {
            if (mInstance == null)
            {
                return;
            }
            // For steps under 5 the step is sent with an empty map, so no finishTime is included.
            mInstance.StopStep(guideStep);
            if (guideStep >= 5)
            {
                NewbieGuideRpc.SendFinish(guideStep);
            }
            else
            {
                NewbieGuideRpc.SetNewbieGuideInfo(guideStep, null); //这里有约定，保留服务器数据
            }
        }

        public static int GetEventOrder(int orderQueue)
        {
            // Higher queue values give lower orders: 100 yields 900.
            return 1000 - orderQueue;
        }

        public static void SendCommand(string funcName)
        {
            if (mInstance == null)
            {
                return;
            }
            mInstance.SendMessage(funcName);
        }

        public static int GetCurGuideStep()
        {
            return guideStep;
        }

        #region command functions

        private void SetFightPause(bool pause)
        {
            if (FightCtrl.instance == null)
            {
                return;
            }
            if (FightCtrl.instance.fightLogic == null)
            {
                return;
            }
            FightCtrl.instance.fightLogic.SetPause(pause);
        }

        public void OnCmdPauseFight()
        {
            SetFightPause(true);
        }

        public void OnCmdResumeFight()
        {
            // 存储部队死亡多久后可重新部署
            NewbieFight.Instance.ClearAttDieTable();
            SetFightPause(false);
        }

        public void OnCmdStopRandomMove()
        {
            // Every NGRandomMove in the scene is destroyed, and soldiers carrying one are also
            // halted where they stand.
            NGRandomMove[] rdMoves = GameObject.FindObjectsOfType(typeof(NGRandomMove)) as NGRandomMove[];
            foreach (NGRandomMove mo in rdMoves)
            {
                Soldier sd = mo.gameObject.GetComponent<Soldier>();
                if (sd != null)
                {
                    sd.moveHandler.Stop();
                }
                Destroy(mo);
            }
        }

        public void OnCmdStartFight()
        {
            FightCtrl.StartNewbieFight(NewbieFight.attackSoldierTable, "newbie_fight");
        }

        public void OnCmdDelPlane()
        {
            List<Soldier> list = SoldierUtil.GetSoldiersByType("s018");

            foreach (Soldier so in list)
            {
                SoldierUtil.DestroySoldier(so);
            }
        }

        public void OnCmdFinishFight()
        {
            NewbieFight.ForceEndFight(null);
        }

        public void OnCmdSelectAllSoldiers()
        {
            SelectArmy.SelectAllAttackSoldier();
        }

        public void OnCmdMoveAllAttSoldiers()
        {
            List<Soldier> list = SoldierUtil.GetSoldiersBySide(Side.defenseSide);
            // All attackers chase one randomly chosen defender with the fixed argument 50, and the
            // camera eases to a fixed spot over 2 seconds.
            Soldier to = UtilCollections.RandomChoice(list);
            List<Soldier> attList = SoldierUtil.GetSoldiersBySide(Side.attackSide);
            foreach (Soldier mo in attList)
            {
                if (mo == null)
                {
                    continue;
                }
                mo.GiveChaseAttackSoldierOrder(to, 50, false);
            }
            MainCamera.Instance.StartEaseOutMove(new Vector3(-14, 61, -16), 2);
        }

        public void OnCmdAutoFight()
        {
            NewbieFight fight = FightCtrl.instance.fightLogic as NewbieFight;
            if (fight == null)
            {
                return;
            }

            fight.CanAutoFight = true;

            List<Soldier> list = SoldierUtil.GetSoldiersBySide(Side.attackSide);
            foreach (Soldier mo in list)
            {
                if (mo == null)
                {
                    continue;
                }
                mo.order = null;
            }
        }

        public void OnCmdKeepBase()
        {
            // Relies on this path inside the guide hierarchy; a missing child leaves cityBase null
            // and makes the next line throw.
            Transform cityBase = mInstance.transform.Find("Step_1/s6_MoveBase/NewbieMainCity");
            mainCityBase = cityBase.gameObject;
            Destroy(mainCityBase.GetComponent<Animation>());
            // Unparenting keeps the base alive when Clear destroys the guide object;
            // OnEndNewbieFight destroys it later.
            cityBase.parent = null;
        }

        public static void OnEndNewbieFight()
        {
            if (mInstance == null)
            {
                return;
            }
            // Ends the current step before removing the kept base, and only while a controller
            // exists.
            FinishStep(null);
            if (mainCityBase != null)
            {
                Destroy(mainCityBase);
                mainCityBase = null;
            }
        }

        public static void OnRenwuBtnClicked(UIEventSender evt)
        {
            Transform frame = evt.transform.Find("NewbieGuideFrame");
            if (frame != null)
            {
                Destroy(frame.gameObject);
            }

            // Clicking the mission button while the guide runs finishes it at the current step.
            if (IsRunningGuide())
            {
                NewbieGuideRpc.SendFinish(guideStep);
            }
        }

        public static void OnSoldierStop(Soldier soldier)
        {
            NGRandomMove rd = soldier.gameObject.GetComponent<NGRandomMove>();
            if (rd != null)
            {
                rd.OnStopMove(soldier);
            }
        }

        public static void OnSelectSoldier()
        {
        }

        #endregion

        public static bool HaveShieldedUIEvent(UIEventSender evtSender)
        {
            if (!IsRunningGuide())
            {
                return false;
            }
            // While the guide runs, every UI event is shielded except this mission button and any
            // path containing the alert dialog.
            if (evtSender.GetEventFullName().Equals("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7"))
            {
                return false;
            }
            if (evtSender.GetEventFullName().Contains("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog"))
                return false;
            return true;
        }
    }
}
