/*
 * Drives a tabbed guide panel with five lists of guide entries, each of which can link to another
 * game screen. All state is static: Init instantiates the panel, caches its scroll camera and
 * other nodes, loads the five id lists into posAndData keyed by TabBtnPos, and creates enough
 * reusable rows for the longest list. A tab method marks its button, sets curTabPos and then
 * refills the rows from the matching list. Clicking an entry's button goes through DisPatchGuide,
 * which hides or closes the panel and opens the linked screen. Clear destroys the panel and
 * empties the lists so Init can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StrengthGuide : MonoBehaviour
{
    #region 私有枚举
    /// <summary>
    /// Keys of posAndData; InitData pairs FIRHT with type 1 and so on in order, through PRACTICE
    /// with type 5.
    /// </summary>
    private  enum TabBtnPos
    {
        FIRHT,
        CONTEST,
        DEFEND,
        RES,
        PRACTICE
    }
    #endregion

    #region 私有字段
    private static Transform rootTr = null;                                               //攻略首页根节点
    private static List<Transform> allGuideItems = new List<Transform>();                 //各个攻略子项的容器
    private static Transform scrollCamerTr = null;                                        //滚动相机的transform
    private static Transform scrollParent = null;                                         //滚动攻略的父节点
    private static Transform userResTr = null;                                            //用户拥有资源的显示节点
    private static Transform midPartTr = null;                                            //攻略显示区域父节点
    private static List<string> fightData = new List<string>();                           //军事攻略
    private static List<string> contestData = new List<string>();                         //战斗攻略
    private static List<string> defendData = new List<string>();                          //防守攻略
    private static List<string> resData = new List<string>();                             //资源攻略
    private static List<string> practiceData = new List<string>();                        //实战演练
    /// <summary>
    /// Number of rows InitGuideItems creates: the largest of the five list counts, so any tab fits
    /// in the same rows.
    /// </summary>
    private static int maxItemCount = 0;                                                  //攻略子项数目
    /// <summary>
    /// UpdateGuideList reads this to pick its list, so each tab method sets it before refreshing.
    /// </summary>
    private static TabBtnPos curTabPos = TabBtnPos.FIRHT;                                 //当前的tab位置
    /// <summary>
    /// Button currently showing its chosen background; ChangeTabBtnState switches it back before
    /// marking a new one, and Init starts it at the fight button.
    /// </summary>
    private static Transform curTabBtnTr = null;                                          //当前tab按钮
    /// <summary>
    /// 具体标签位置与具体攻略内容一一映射的键值表
    /// </summary>
    private static Hashtable posAndData = new Hashtable();
    /// <summary>
    /// Local position of the scroll camera, taken right after the panel is built;
    /// FixScrollCameraPos puts the camera back there on every list refresh.
    /// </summary>
    private static Vector3 cameraPos = Vector3.zero;
    #endregion

    #region 公有方法
    /// <summary>
    /// 显示军事攻略页面
    /// </summary>
    public static void Open()
    {
        //退出战力比较界面
        PvpFightChoose.Clear();

        // MainInfo and the building menu are hidden here and shown again only by CloseCallBack;
        // Hide, CloseImmediately and ActiveOrNot leave them hidden.
        MainInfo.JustUnActive();

        BuildingMenu.Hide();
        // Builds the panel on first use or reactivates it, then enables the close button's
        // collider under RightPart; a panel that was only hidden keeps its last tab and list,
        // since Open picks no tab.
        ActiveGuideList();
        ((BoxCollider)rootTr.Find(UIStrengthGuide.NAME_STRENGTH_GUIDE_RIGHT_PART + "/" + UIStrengthGuide.NAME_STRENGTH_GUIDE_CLOSE_BTN).gameObject.GetComponent<BoxCollider>()).enabled = true;
    }

    public static void OpenEdu()
    {
        // Open runs first so rootTr exists; OpenPracticeGuide then takes its existing-panel path
        // and switches to the practice tab instead of returning early.
        Open();
        OnPracticeBtnClicked(null);
    }
    

    /// <summary>
    /// 显示军事攻略标签页
    /// </summary>
    public static void OpenFightGuide()
    {
        // When no panel exists yet, only Open runs, and the panel comes up on the fight list that
        // Init filled.
        if(!rootTr)
        {
            Open();
            return;
        }

        ActiveGuideList();
        ChangeTabBtnState(UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_FIGHT_BTN));
        // curTabPos is set before UpdateGuideList, which reads it to choose the list.
        curTabPos = TabBtnPos.FIRHT;
        UpdateGuideList();
    }

    /// <summary>
    /// 显示争霸攻略标签页
    /// </summary>
    public static void OpenContestGuide()
    {
        // As in OpenFightGuide, a missing panel is only opened, so it shows the fight list and
        // this tab is not selected.
        if(!rootTr)
        {
            Open();
            return;
        }

        ActiveGuideList();
        ChangeTabBtnState(UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_CONTEST_BTN));
        curTabPos = TabBtnPos.CONTEST;
        UpdateGuideList();
    }

    /// <summary>
    /// 显示防守攻略标签页
    /// </summary>
    public static void OpenDefendGuide()
    {
        if(!rootTr)
        {
            Open();
            return;
        }

        ActiveGuideList();
        ChangeTabBtnState(UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_DEFEND_BTN));
        curTabPos = TabBtnPos.DEFEND;
        UpdateGuideList();
    }

    /// <summary>
    /// 显示资源攻略标签页
    /// </summary>
    public static void OpenResGuide()
    {
        if(!rootTr)
        {
            Open();
            return;
        }

        ActiveGuideList();
        ChangeTabBtnState(UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_RES_BTN));
        curTabPos = TabBtnPos.RES;
        UpdateGuideList();
    }

    /// <summary>
    /// 显示实战演示标签页
    /// </summary>
    public static void OpenPracticeGuide()
    {
        if(!rootTr)
        {
            Open();
            return;
        }

        ActiveGuideList();
        ChangeTabBtnState(UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_PRACTICE_BTN));
        curTabPos = TabBtnPos.PRACTICE;
        UpdateGuideList();
    }

    /// <summary>
    /// 关闭攻略主页
    /// </summary>
    public static void Close()
    {
        if(!rootTr)
        {
            return;
        }

        // CloseCallBack does nothing on an inactive panel, so closing a hidden panel still plays
        // the sound but does not show the building menu or main info again.
        CloseCallBack(null);
        AudioManager.PlayRollOutAudio();
    }

    public static void CloseImmediately()
    {
        if(!rootTr)
        {
            return;
        }
        // Deactivates without CloseCallBack's restoring of BuildingMenu and MainInfo, and keeps
        // every cached field for the next Open.
        rootTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清空界面
    /// </summary>
    public static void Clear()
    {
        allGuideItems.Clear();
        scrollCamerTr = null;
        scrollParent = null;
        userResTr = null;
        midPartTr = null;

        // The tab goes back to the fight list, and curTabBtnTr is dropped because its button is
        // destroyed with the panel below.
        curTabPos = TabBtnPos.FIRHT;
        curTabBtnTr = null;

        if((bool)rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
        // Emptying posAndData is needed: InitData uses Hashtable.Add, which throws for a key
        // already present, so a later Init needs an empty table.
        ClearData();
    }

    public static void Hide()
    {
        if(null == rootTr)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
    }

    #endregion


    #region 私有方法

    /// <summary>
    /// 激活或者非激活攻略界面
    /// </summary>
    private static void ActiveOrNot(bool active)
    {
        // Only toggles the panel and leaves BuildingMenu and MainInfo as they are, unlike
        // CloseCallBack.
        if((bool)rootTr)
        {
            rootTr.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// 激活攻略主页
    /// </summary>
    private static void ActiveGuideList()
    {
        if(!rootTr)
        {
            // Init also fills posAndData and the rows, so the rest of the class assumes the panel
            // was created here or still exists from earlier.
            Init();
        }
        rootTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// 创建或加载攻略界面
    /// </summary>
    private static void Init()
    {
        //加载攻略主界面
        string rootName = "StrengthGuidePanel";
        string resPath = "UI/StrengthGuide/StrengthGuidePanel";
        string parentPath = "/UIRoot/Camera/Stretch/StretchPanel";
        // The instance is named StrengthGuidePanel under this parent because the absolute
        // UIStrengthGuide paths looked up below start with exactly that parent and name.
        rootTr = UIManager.InstantiateToParent(resPath,parentPath,rootName);

        //缓存必要的界面元素
        scrollCamerTr = UIManager.GetUITransform(UIStrengthGuide.PATH_GUIDE_ITEMS_CAMERA);
        scrollParent = UIManager.GetUITransform(UIStrengthGuide.PATH_GUIDE_ITEMS_PARENT);
        userResTr = UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_USER_RES);
        midPartTr = UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_MID_PART);
        curTabBtnTr = UIManager.GetUITransform(UIStrengthGuide.PATH_STRENGTH_GUIDE_FIGHT_BTN);
        //绑定滚动视窗的源相机

        UIViewport uiViewport = scrollCamerTr.GetComponent<UIViewport>();
        uiViewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        // The draggable camera is on the scroll camera itself, so its local position is the scroll
        // camera's starting position.
        UIDraggableCamera dragCamera = scrollCamerTr.GetComponent<UIDraggableCamera>();
        cameraPos = dragCamera.transform.localPosition;
        // InitData must come before InitGuideItems, which sizes the rows from maxItemCount and
        // fills them from fightData.
        InitData();
        InitGuideItems(dragCamera);
    }


    private static void ClearData()
    {
        fightData.Clear();
        contestData.Clear();
        defendData.Clear();
        resData.Clear();
        practiceData.Clear();
        posAndData.Clear();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private static void InitData()
    {
        // Each type number fills one tab's list; the fields are replaced by the returned lists,
        // not added to.
        fightData = StrengthGuideInfo.GetAllIdsByType(1);
        contestData = StrengthGuideInfo.GetAllIdsByType(2);
        defendData = StrengthGuideInfo.GetAllIdsByType(3);
        resData = StrengthGuideInfo.GetAllIdsByType(4);
        practiceData = StrengthGuideInfo.GetAllIdsByType(5);

        // Keeps the largest count; for counts 4, 7, 2, 5 and 3 it ends at 7.
        maxItemCount = fightData.Count > contestData.Count ? fightData.Count : contestData.Count;
        maxItemCount = maxItemCount > defendData.Count ?  maxItemCount : defendData.Count;
        maxItemCount = maxItemCount > resData.Count ? maxItemCount : resData.Count;
        maxItemCount = maxItemCount > practiceData.Count ? maxItemCount : practiceData.Count;

        // Hashtable.Add throws on an existing key, so these five adds rely on posAndData being
        // empty, as it is at start and after ClearData.
        posAndData.Add(TabBtnPos.FIRHT,fightData);
        posAndData.Add(TabBtnPos.CONTEST,contestData);
        posAndData.Add(TabBtnPos.DEFEND,defendData);
        posAndData.Add(TabBtnPos.RES,resData);
        posAndData.Add(TabBtnPos.PRACTICE,practiceData);
    }

    /// <summary>
    /// 初始化攻略子项
    /// </summary>
    private static void InitGuideItems(UIDraggableCamera dragCamera)
    {
        allGuideItems.Clear();
        string itemPrefabPath = "UI/StrengthGuide/GuideItem";
        Transform itemTr = null;
        // Rows stack downward 150 units apart: row 0 at y 0, row 3 at y -450.
        int offset = -150;

        for(int i = 0 ; i < maxItemCount ; i++)
        {
            // Each row is created under the scroll parent by its absolute path and named
            // GuideItem0, GuideItem1 and so on; UpdateOneGuideItem renames it later.
            itemTr = UIManager.InstantiateToParent(itemPrefabPath,UIStrengthGuide.PATH_GUIDE_ITEMS_PARENT,string.Format("GuideItem{0}",i));
            itemTr.localPosition = new Vector3(0, i * offset, 0);
            // Linking each row to the draggable camera lets a drag on a row scroll the list.
            itemTr.GetComponent<UIDragCamera>().draggableCamera = dragCamera;
            allGuideItems.Add(itemTr);

            // With 7 rows and 4 fight entries, rows 0 to 3 are filled and rows 4 to 6 start
            // hidden.
            if(i >= fightData.Count)
            {
                itemTr.gameObject.SetActive(false);
            }
            else
            {
                UpdateOneGuideItem(itemTr,fightData[i]);
            }
        }
    }


    /// <summary>
    /// 更新某个攻略的UI
    /// </summary>
    private static void UpdateOneGuideItem(Transform itemTr,string guideId)
    {
        // The row is renamed to the guide id before GetFullPath below, so the click is registered
        // under the path with the new name.
        itemTr.gameObject.name = guideId;
        itemTr.Find("Desc").GetComponent<UILabel>().text = StrengthGuideInfo.GetDesc(guideId);
        itemTr.Find("Name").GetComponent<UILabel>().text = StrengthGuideInfo.GetTitle(guideId);
        UISprite uiSprite = itemTr.Find("GuideIcon").GetComponent<UISprite>();

        // The atlas path is Atlas/ plus the guide's atlas name plus .prefab; it is set before
        // spriteName so the sprite name refers to that atlas.
        LoginRewardItem.ChangeAtlas(string.Format("Atlas/{0}.prefab",StrengthGuideInfo.GetIconAtlas(guideId)),uiSprite);
        uiSprite.spriteName = StrengthGuideInfo.GetIconName(guideId);
        uiSprite.width = StrengthGuideInfo.GetIconWidth(guideId);
        uiSprite.height = StrengthGuideInfo.GetIconHeight(guideId);
        Transform goToBtnTr = itemTr.Find("GoToBtn");
        string text = StrengthGuideInfo.GetBtnHint(guideId);
        // An empty hint hides the go-to button and registers no click; otherwise the label shows
        // the hint and a click calls DisPatchGuide with the guide id as argument.
        goToBtnTr.gameObject.SetActive(!text.Equals(string.Empty));

        if(!text.Equals(string.Empty))
        {
            goToBtnTr.Find("Label").GetComponent<UILabel>().text = StrengthGuideInfo.GetBtnHint(guideId);
            string fullPath = UtilUnity.GetFullPath(goToBtnTr);
            UIEventManager.RegisterClickEvent(fullPath,DisPatchGuide,guideId,-1);
        }
    }

    /// <summary>
    /// 对已知guideId进行分发
    /// </summary>
    private static void DisPatchGuide(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // The argument is the guide id registered in UpdateOneGuideItem.
        string guideId = (string)args;
        string eventType = StrengthGuideInfo.GetActionType(guideId);
        UtilLog.LogDebug("DisPatchGuide , guide id  is :\t" + guideId + "\t actiontype is :\t" + eventType);

        // Most branches hide the panel with ActiveOrNot(false), which leaves MainInfo and
        // BuildingMenu hidden, while most huodong branches use CloseCallBack, which shows them
        // again; research and pvp can stop before hiding anything.
        switch(eventType)
        {
            case "research" :
            // Without any top-level building of type b1014 a red tip is shown and the guide stays
            // open.
            if(CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1014") == null)
            {
                TinyTip.ShowTips(string.Format("[FF0000]{0}[-]", "需先建造聚变研究所"));
                return;
            }
            ActiveOrNot(false);
            ArmyResearchCtrl.Show();
            break;

            case "cashshop" :
            ActiveOrNot(false);
            // Args 1 to 4 open the resource, protect or time shop or the VIP screen; any other
            // value hides the panel and opens nothing.
            int shopType = StrengthGuideInfo.GetActionArgs(guideId);
            if(shopType == 1)
            {
                CashShop.OpenResShop();
            }else if(shopType == 2)
            {
                CashShop.OpenProtectShop();
            }else if(shopType == 3)
            {
                CashShop.OpenTimeShop();
            }else if(shopType == 4)
            {
                VipCtrl.Open();
            }
            break;

            case "task" :
            ActiveOrNot(false);
            MainTask.Open();
            break;

            case "fightsquare" :
            ActiveOrNot(false);
            MainInfo.JustActive();
            ArenaCtrl.Open();
            break;

            case "huodong" :
            int huodongType = StrengthGuideInfo.GetActionArgs(guideId);
            UtilLog.LogDebug("huodong Tepe is :\t" + huodongType);

            // An unlisted value hides nothing and opens nothing, because each branch does its own
            // hiding.
            if(huodongType == 0)
            {
                CloseCallBack(null);
                LoginActivity.Open();
                return;
            } else if(huodongType == 2)
            {
                ActiveOrNot(false);
                VipCtrl.Open();
            } else if(huodongType == 5)
            {
                CloseCallBack(null);
				GoldenCompass.Open();
			}
            else if(huodongType == 8)
            {
                CloseCallBack(null);
                LoginActivity.OnLoginRewardClick(new UIEventSender());
            }
            else if(huodongType == 9)
            {
                CloseCallBack(null);
                LoginActivity.OnLoginSignClick(new UIEventSender());
            }
            else if(huodongType == 13)
            {
                CloseCallBack(null);
                LoginCDKReward.Open();    
            }
            else if(huodongType == 15)
            {
                CloseCallBack(null);
                EvpCtrl.IntoEvpWnd(EvpCtrl.EvpMainMenuActive);  
            }
            //排行榜
            else if(huodongType == 17)
            {
                CloseCallBack(null);
                FightChooseCtrl.CheckIntoRankSearch();
            }
            //神兵熔炉
            else if(huodongType == 18)
            {
                CloseCallBack(null);
                // With no b1010 building the building shop opens centred on item s2003; otherwise
                // the weapon screen opens.
                if(null == CityBuildingCtrl.RandomSelectOneBuilding("b1010"))
                {
                    BuildingShop.OpenArmyBuildingShop();
                    BuildingShop.ShowItemCentered("s2003");
                }
                else
                {
                    WeaponSystem.Open();
                }
            }
            else if(huodongType == 21)
            {
                ActiveOrNot(false);
                // Rank receives OnActive, which shows or hides this panel according to its
                // argument.
                Rank.Instance(OnActive).SetVisible(true);
                return;
            }
            break;

            case "pvp" :
            // With an empty soldierMap a tip is shown and the panel stays.
            if(SoldierUtil.soldierMap.Count == 0)
            {
                TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
                return;
            }
            
            // Any text other than the fixed compared string opens a confirm dialog; OnIntoPvp
            // enters PVP only on confirm, and on cancel the guide stays open.
            if(MainInfo.GetDefendCdTime() != "没有护盾")
            {
                AlertDialog.ShowDialog(OnIntoPvp,null,"提示","基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？",new string[]{"确定","取消"},AlertDialog.Style.UnEnough);

            }else
            {
                IntoPvpChoose();
            }
            break ;

            case "fuben" :
            ActiveOrNot(false);
            MainInfo.JustActive();
            FightChooseCtrl.Open();
            break;

            case "teach_fight" :
            int teachType = StrengthGuideInfo.GetActionArgs(guideId);
            ActiveOrNot(false);
            FightCtrl.StartTeachFight(teachType);
            break;

            case "teach_fuben":
            // Unlike the other cases this leaves the guide panel as it is and requests PVE with id
            // 0.
            FightGuide.SetFubenId(0);
            TcpRpc.ReqStartPVE(0);
            FightCtrl.fightType = FightCtrl.FightType.TeachFight;
            break;

            default:break;
        }
    }

    /// <summary>
    /// 迎接pvp ———— 兵种是否符合pvp判断提示绑定的回调函数
    /// </summary>
    private static void OnIntoPvp(bool isSure, object args)
    {
        if(isSure)
        {
            IntoPvpChoose();
        }
    }


    /// <summary>
    /// 进入pvp兵种选择界面
    /// </summary>
    private static void IntoPvpChoose()
    {
        ActiveOrNot(false);
        PvpFightChoose.Instance().SetDynamicVisible(true);
        PvpFightChoose.Instance().SetCloseOpenFightChoose(false);
    }


    /// <summary>
    /// 改变攻略tab按钮状态
    /// </summary>
    private static void ChangeTabBtnState(Transform btnTr)
    {
        // The previous button goes back to its unchosen background first; a missing Bg_Unchoosed
        // or Bg_Choosed child is skipped.
        if(curTabBtnTr != null)
        {
            Transform unchooseBgTr = UtilUnity.FindChild(curTabBtnTr,"Bg_Unchoosed");
            if(null != unchooseBgTr)
            {
                unchooseBgTr.gameObject.SetActive(true);
            }
            Transform chooseBgTr = UtilUnity.FindChild(curTabBtnTr,"Bg_Choosed");
            if(null != chooseBgTr)
            {
                chooseBgTr.gameObject.SetActive(false);
            }

        }

        Transform unchooseBgTrGO = UtilUnity.FindChild(btnTr,"Bg_Unchoosed");
        if(null != unchooseBgTrGO)
        {
            unchooseBgTrGO.gameObject.SetActive(false);
        }
        Transform chooseBgTrGO = UtilUnity.FindChild(btnTr,"Bg_Choosed");
        if(null != chooseBgTrGO)
        {
            chooseBgTrGO.gameObject.SetActive(true);
        }
        curTabBtnTr = btnTr;
    }

    /// <summary>
    /// 更新攻略列表
    /// </summary>
    private static void UpdateGuideList()
    {
        // Rows beyond the list's count are hidden, so with 7 rows and 2 entries rows 2 to 6 are
        // hidden.
        List<string> data = (List<string>)posAndData[curTabPos];
        int i = 0;

        foreach(Transform tr in allGuideItems)
        {
            if(i < data.Count)
            {
                UpdateOneGuideItem(tr,data[i]);
                i++;
                tr.gameObject.SetActive(true);
            }else
            {
                tr.gameObject.SetActive(false);
                i++;
            }
        }
        // Resetting the camera after the refill shows each tab from the top.
        FixScrollCameraPos();
    }

    private static void FixScrollCameraPos()
    {
        scrollCamerTr.localPosition = cameraPos;
        // An enabled SpringPosition could keep moving the camera away from cameraPos, so it is
        // switched off.
        if(scrollCamerTr.gameObject.GetComponent<SpringPosition>())
        {
            scrollCamerTr.gameObject.GetComponent<SpringPosition>().enabled = false;
        }
    }

    /// <summary>
    /// 关闭回调
    /// </summary>
    private static void CloseCallBack(object args)
    {
        // Returns when the panel is missing or already inactive, so BuildingMenu and MainInfo are
        // shown again only when a visible panel is closed.
        if(rootTr == null || !rootTr.active)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
		MainInfo.JustActive();
    }
    #endregion

    #region 事件回调
    /// <summary>
    /// Each tab handler plays the button sound and then runs its Open...Guide method;
    /// UIStrengthGuide binds the buttons to these handlers.
    /// </summary>
    public static void OnFightBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenFightGuide();
    }

    public static void OnContestBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenContestGuide();
    }

    public static void OnDefendBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenDefendGuide();
    }

    public static void OnResBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenResGuide();
    }

    public static void OnPracticeBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenPracticeGuide();
    }

    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }
    /// <summary>
    /// 排行界面显示状态变化时激活或隐藏攻略界面
    /// </summary>
    private static void OnActive(bool active)
    {
        if((bool)rootTr)
        {
            rootTr.gameObject.SetActive(active);
        }
    }
    #endregion
}
