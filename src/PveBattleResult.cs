/*
 * Shows the end-of-battle panel for single-player levels and routes its button clicks back to the
 * caller. A caller fills a BattleResultBean, sets the static callbacks, then calls ShowResult.
 * ShowResult finds or creates the panel through Active and lets SetBalueBean lay it out and
 * schedule BattleResultEffect1 to 4 on timers. All state is static: the panel transform, the
 * current bean and the three callbacks are shared by every method and live until Clear. The button
 * handlers fire the matching callback and then call Clear, which destroys the panel and drops the
 * bean and callbacks, so timed effects still pending find no panel and do nothing.
 */
using UnityEngine;
using System.Collections;

public class PveBattleResult : MonoBehaviour
{
    /// <summary>
    /// Callback types for the result buttons; the home-and-run one receives a
    /// Main.RunAfterInitDelegate such as WeaponSystem.Open, chosen by the handler that fires it.
    /// </summary>
    public delegate void OnClickReturnCallBack();
    public delegate void OnClickHomeAndRunCallBack(Main.RunAfterInitDelegate cb);
    public delegate void OnClickFightCallBack(int level);

    /// <summary>
    /// Cached panel root; null until Active finds or creates it, and null again after Clear. The
    /// timed effects test it before touching the panel.
    /// </summary>
    public static Transform battleResultTr = null;
    /// <summary>
    /// Result being shown; set by SetBalueBean and read by the effects and button handlers, so it
    /// must stay set while the panel is up.
    /// </summary>
    private static BattleResultBean _bean;
    private static OnClickReturnCallBack _homecallBack;
    private static OnClickHomeAndRunCallBack _homeandruncallBack;
    private static OnClickFightCallBack _fightcallBack;

    /// <summary>
    /// Set by the caller before ShowResult; Clear resets it to null, so it must be set again for
    /// each showing.
    /// </summary>
    public static OnClickReturnCallBack ClickReturnCallBack
    {
        get { return _homecallBack; }
        set { _homecallBack = value; }
    }

    public static OnClickHomeAndRunCallBack ClickHomeAndRunCallBack
    {
        get { return _homeandruncallBack; }
        set { _homeandruncallBack = value; }
    }

    public static OnClickFightCallBack ClickFightCallBack
    {
        get { return _fightcallBack; }
        set { _fightcallBack = value; }
    }

    /// <summary>
    /// Data holder for one single-player result. UsedSoldiers holds Hashtables with an "icon"
    /// string and int "count" and "level" entries, which SetBalueBean reads with direct casts.
    /// </summary>
    public class BattleResultBean
    {
        private bool isWin;
        private int crystal;
        private int darkMatter;
        private int gas;
        private int star;
        private int curlevel;
        private int nextlevel;
        private int hassoldier;
        private ArrayList usedSoldiers = new ArrayList();

        public BattleResultBean() { }

        /// <summary>
        /// usedSoldiers keeps the caller's list reference.
        /// </summary>
        public BattleResultBean(bool isWin, int star, int crystal, int gas, int curlevel, int nextlevel, int has_soldier, ArrayList usedSoldiers)
        {
            this.isWin = isWin;
            this.crystal = crystal;
            this.gas = gas;
            this.star = star;
            this.Curlevel = curlevel;
            this.Nextlevel = nextlevel;
            this.HasSoldier = has_soldier;
            this.usedSoldiers = usedSoldiers;
        }

        public bool IsWin
        {
            get { return isWin; }
            set { isWin = value; }
        }

        public int Crystal
        {
            get { return crystal; }
            set { crystal = value; }
        }



        public int Gas
        {
            get { return gas; }
            set { gas = value; }
        }



        public int Star
        {
            get { return star; }
            set { star = value; }
        }



        public int Curlevel
        {
            get { return curlevel; }
            set { curlevel = value; }
        }



        public int Nextlevel
        {
            get { return nextlevel; }
            set { nextlevel = value; }
        }



        /// <summary>
        /// Number of soldiers still available; zero greys out and disables the fight-again and next
        /// buttons.
        /// </summary>
        public int HasSoldier
        {
            get { return hassoldier; }
            set { hassoldier = value; }
        }



        public ArrayList UsedSoldiers
        {
            get { return usedSoldiers; }
            set { usedSoldiers = value; }
        }
    }

    /// <summary>
    /// Returns a fresh empty bean for callers to fill through the setters.
    /// </summary>
    public static BattleResultBean getInstanceBean()
    {
        return new BattleResultBean();
    }

    /// <summary>
    /// Lays out the panel for the given result and schedules its staged reveal. It needs
    /// battleResultTr already set, which is why ShowResult calls Active first; with no panel or a
    /// null bean it returns without changes. Win and lose variants of Button and Detail are toggled
    /// from IsWin.
    /// </summary>
    private static void SetBalueBean(BattleResultBean bean)
    {
        if (battleResultTr == null)
        {
            return;
        }
        _bean = bean;
        if (_bean == null)
        {
            return;
        }


        //失败
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost").gameObject.SetActive(!_bean.IsWin);
        //胜利
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win").gameObject.SetActive(_bean.IsWin);

        //失败
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Detail/Lost").gameObject.SetActive(!_bean.IsWin);
        //胜利
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Detail/Win").gameObject.SetActive(_bean.IsWin);

        //没有可用士兵时禁用再次战斗和下一关
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/FightAgain").transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = _bean.HasSoldier == 0 ? "button_04" : "button_01";
        // Paired with the sprite change above: HasSoldier 0 gives the button_04 sprite and turns
        // off the collider so the click cannot fire; any other value restores button_01 and the
        // collider. The same pair is applied to both fight-again buttons and the next button.
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/FightAgain").gameObject.GetComponent<BoxCollider>().enabled = _bean.HasSoldier == 0 ? false : true;
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/FightAgain").transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = _bean.HasSoldier == 0 ? "button_04" : "button_01";
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/FightAgain").gameObject.GetComponent<BoxCollider>().enabled = _bean.HasSoldier == 0 ? false : true;
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/Next").transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = _bean.HasSoldier == 0 ? "button_04" : "button_01";
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/Next").gameObject.GetComponent<BoxCollider>().enabled = _bean.HasSoldier == 0 ? false : true;

        #region 战斗士兵
        //Step 战斗使用士兵(不包括死亡的士兵)

        int count = _bean.UsedSoldiers.Count;

        //没有使用士兵，隐藏扣除士兵
        if (count == 0)
        {
            //隐藏使用的士兵

            battleResultTr.FindChild("xiaohao").gameObject.SetActive(false);

            // With no soldiers the xiaohao section stays hidden and Detail and Button are moved to
            // the fixed local positions (0,-50) and (0,70).
            battleResultTr.FindChild("Detail").localPosition = new Vector3(0, -50, 0);

            battleResultTr.FindChild("Button").localPosition = new Vector3(0, 70, 0);
        }
        else
        {
            // Creates one BattleUsedSoldierItem per used soldier, in list order, up to nine;
            // entries past the ninth get no item. Each item shows "x" plus its count and the
            // entry's icon sprite and is handed to GridHelper.AddItem. After the loop the row's x
            // is set to -52*count+42, so three soldiers give -114.
            for (int i = 0; i < 9; i++)
            {
                Hashtable soldierInfo = null;
                if (i < count)
                {
                    soldierInfo = _bean.UsedSoldiers[i] as Hashtable;
                }
                else
                {
                    continue;
                }

                string adIcon = soldierInfo["icon"] as string;
                // Direct unboxing casts: a missing or non-int "count" or "level" entry throws
                // here.
                int num = (int)soldierInfo["count"];
                int level = (int)soldierInfo["level"];

                GridHelper grid = battleResultTr.FindChild("xiaohao/SoldierList").GetComponent<GridHelper>();
                string name = "BattleUsedSoldierItem";
                // Instantiated under the path UtilString.GetParentPath derives from the
                // SoldierList path; a null result skips this soldier without stopping the loop.
                Transform tr = UIManager.InstantiateToParent(GetBattlePrefabPath(name), UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/xiaohao/SoldierList"), name);

                if (tr != null)
                {
                    UILabel countLbl = tr.FindChild("Count").GetComponent<UILabel>();
                    UISprite icon = tr.FindChild("Icon").GetComponent<UISprite>();
                    if (i < count)
                    {
                        countLbl.gameObject.SetActive(true);
                        icon.gameObject.SetActive(true);
                        countLbl.text = "x" + num;
                        icon.spriteName = adIcon;
                    }
                    else
                    {
                        countLbl.gameObject.SetActive(false);
                        icon.gameObject.SetActive(false);
                    }
                    grid.AddItem(tr.gameObject);
                }
            }

            //Step 位置微调
            battleResultTr.FindChild("xiaohao/SoldierList").localPosition = new Vector3(-52f * count + 42, -139.5f, 0);
        }

        #endregion

        //战斗结果相关参数
        battleResultTr.FindChild("Detail").gameObject.SetActive(true);
        // Star, Res, xiaohao and Button start hidden so the timed effects can reveal them one by
        // one.
        battleResultTr.FindChild("Detail/Star").gameObject.SetActive(false);
        battleResultTr.FindChild("Detail/Res").gameObject.SetActive(false);
        battleResultTr.FindChild("xiaohao").gameObject.SetActive(false);
        battleResultTr.FindChild("Button").gameObject.SetActive(false);

        // Reveal timeline in seconds: 0.5 stars, 1 resources, then with soldiers 1.5 the soldier
        // section and 2 the buttons; without soldiers the buttons come at 1.5.
        TimeManager.RunAfterTime(0.5f, BattleResultEffect1, null);
        TimeManager.RunAfterTime(1, BattleResultEffect2, null);
        if (count > 0)
        {
            TimeManager.RunAfterTime(1.5f, BattleResultEffect3, null);

            TimeManager.RunAfterTime(2, BattleResultEffect4, null);
        }
        else
        {
            TimeManager.RunAfterTime(1.5f, BattleResultEffect4, null);
        }
    }

    /// <summary>
    /// Shows the star group and one icon per earned star: Star 2 lights Star1 and Star2 and hides
    /// Star3, 0 hides all three, and any value above 3 shows all three.
    /// </summary>
    public static void BattleResultEffect1(object args)
    {
        // Unity object truthiness: false when the transform is null, so a timer firing after Clear
        // does nothing.
        if (battleResultTr)
        {
            Transform star = battleResultTr.Find("Detail/Star");
            star.gameObject.SetActive(true);

            battleResultTr.Find("Detail/Star/Star3").gameObject.SetActive(_bean.Star > 2 ? true : false);
            battleResultTr.Find("Detail/Star/Star2").gameObject.SetActive(_bean.Star > 1 ? true : false);
            battleResultTr.Find("Detail/Star/Star1").gameObject.SetActive(_bean.Star > 0 ? true : false);
        }
    }

    /// <summary>
    /// Reveals the resource row starting at alpha 0 and hands the crystal and gas amounts to their
    /// SCNumScrollIconShaker components.
    /// </summary>
    public static void BattleResultEffect2(object args)
    {
        if (battleResultTr)
        {
            Transform res = battleResultTr.Find("Detail/Res");
            res.gameObject.GetComponent<UIPanel>().alpha = 0;
            res.gameObject.SetActive(true);

            //资源数值
            SCNumScrollIconShaker crystalLabel = battleResultTr.FindChild("Detail/Res/Crystal").GetComponent<SCNumScrollIconShaker>();
            SCNumScrollIconShaker gasLabel = battleResultTr.FindChild("Detail/Res/Gas").GetComponent<SCNumScrollIconShaker>();
            crystalLabel.Amount = ((BattleResultBean)_bean).Crystal;
            gasLabel.Amount = ((BattleResultBean)_bean).Gas;
        }
    }

    /// <summary>
    /// Plays a sound and reveals the xiaohao section starting at alpha 0; scheduled only when
    /// soldiers were used.
    /// </summary>
    public static void BattleResultEffect3(object args)
    {
        if (battleResultTr)
        {
            AudioManager.PlayOnce("m162");
            Transform tr1 = battleResultTr.Find("xiaohao");
            tr1.gameObject.GetComponent<UIPanel>().alpha = 0;
            tr1.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reveals the button row starting at alpha 0 as the last reveal step.
    /// </summary>
    public static void BattleResultEffect4(object args)
    {
        if (battleResultTr)
        {
            Transform button = battleResultTr.Find("Button");
            button.gameObject.GetComponent<UIPanel>().alpha = 0;
            button.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Entry point: clears hint messages, logs and stops on a null bean, otherwise makes sure the
    /// panel exists and is active before filling it.
    /// </summary>
    public static void ShowResult(BattleResultBean bean)
    {
        HintMsg.Clear();
        if (bean == null)
        {
            UtilLog.LogError("没有赋值");
            return;
        }
        Active(true);
        SetBalueBean(bean);
    }

    /// <summary>
    /// Shows or hides the panel, creating it on first use. Lookup order: cached transform, then the
    /// existing scene object at the panel path, then an instance of the prefab from
    /// GetBattlePrefabPath. A newly found panel has its scale reset to 1; if every lookup fails an
    /// error is logged and battleResultTr stays null.
    /// </summary>
    public static void Active(bool active)
    {
        if (battleResultTr != null)
        {
            battleResultTr.gameObject.SetActive(active);
        }
        else
        {
            battleResultTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult");

            if (battleResultTr == null)
            {
                string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult");
                battleResultTr = UIManager.GetOrCreateUI(
                     UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult"), panelName,
                     GetBattlePrefabPath(panelName)
                 );
            }
            if (battleResultTr != null)
            {
                battleResultTr.localScale = new Vector3(1, 1, 1);
                battleResultTr.gameObject.SetActive(active);
            }
            else
            {
                UtilLog.LogError("can't find BattleResultPanel");
            }
        }
    }

    #region Private Helper Function
    /// <summary>
    /// Prefab path under UI/Panels/BattleResultPanel for both the panel and the soldier item.
    /// </summary>
    private static string GetBattlePrefabPath(string panelName)
    {
        return string.Format("UI/Panels/BattleResultPanel/{0}", panelName);
    }
    #endregion

    /// <summary>
    /// Destroys the panel and resets the bean and all three callbacks, so a later ShowResult starts
    /// from nothing. Handlers call it only after firing their callback, since it nulls what the
    /// callback and the bean read need.
    /// </summary>
    public static void Clear()
    {
        if (battleResultTr != null)
        {
            GameObject.Destroy(battleResultTr.gameObject);
        }
        battleResultTr = null;
        _bean = null;
        battleResultTr = null;
        ClickReturnCallBack = null;
        ClickHomeAndRunCallBack = null;
        ClickFightCallBack = null;
    }

    /// <summary>
    /// Replays the current level through ClickFightCallBack; does nothing without a bean. The
    /// win-side fight-again button routes here too.
    /// </summary>
    public static void OnLostFightAgain(UIEventSender sender)
    {
        if (_bean == null)
        {
            return;
        }
        if (ClickFightCallBack != null)
        {
            ClickFightCallBack(_bean.Curlevel);
        }

        Clear();
    }

    /// <summary>
    /// This and the next two handlers each pass a different screen opener to
    /// ClickHomeAndRunCallBack, then close the panel.
    /// </summary>
    public static void OnLostWeaponSet(UIEventSender sender)
    {
        if (ClickHomeAndRunCallBack != null)
        {
            ClickHomeAndRunCallBack(new Main.RunAfterInitDelegate(WeaponSystem.Open));
        }

        Clear();
    }

    public static void OnLostFightChoose(UIEventSender sender)
    {
        if (ClickHomeAndRunCallBack != null)
        {
            ClickHomeAndRunCallBack(new Main.RunAfterInitDelegate(FightChooseCtrl.Open));
        }

        Clear();
    }

    public static void OnLostStronger(UIEventSender sender)
    {
        if (ClickHomeAndRunCallBack != null)
        {
            ClickHomeAndRunCallBack(new Main.RunAfterInitDelegate(StrengthGuide.Open));
        }

        Clear();
    }

    /// <summary>
    /// Runs ClickReturnCallBack if set, then closes the panel; the win-side home button routes
    /// here.
    /// </summary>
    public static void OnLostHome(UIEventSender sender)
    {
        if (ClickReturnCallBack != null)
        {
            ClickReturnCallBack();
        }

        Clear();
    }

    public static void OnWinFightAgain(UIEventSender sender)
    {
        OnLostFightAgain(null);
    }

    /// <summary>
    /// Asks for level Curlevel+1 rather than Nextlevel: Curlevel 4 with Nextlevel 5 fights 4+1=5.
    /// When Curlevel equals Nextlevel it shows a tip and returns without calling Clear, so the
    /// panel stays open.
    /// </summary>
    public static void OnWinNext(UIEventSender sender)
    {
        if (_bean == null)
        {
            return;
        }
        if ((_bean as BattleResultBean).Curlevel == (_bean as BattleResultBean).Nextlevel)
        {
            TinyTip.Instance().SetTip("已经是最后一关!");
            return;
        }
        if (ClickFightCallBack != null)
        {
            ClickFightCallBack((_bean as BattleResultBean).Curlevel + 1);
        }
        Clear();
    }

    /// <summary>
    /// Routes to the lose-side level-choice handler.
    /// </summary>
    public static void OnWinFightChoose(UIEventSender sender)
    {
        OnLostFightChoose(null);
    }

    public static void OnWinHome(UIEventSender sender)
    {
        OnLostHome(null);
    }
}
