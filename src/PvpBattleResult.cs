/*
 * Shows the end-of-battle panel for player-versus-player fights, lays out destruction, resources
 * and consumed soldiers, and lets the player share the battle. ShowResult finds or creates the
 * panel through Active, then SetBalueBean fills it and schedules four timed reveal steps. The
 * panel, bean and two callbacks are static and shared until Clear destroys and resets them.
 * Sharing is a second flow: OnReplayUploadDone turns on CanReplayShare and restyles the share
 * buttons, and a share click sends one RPC with the current battle id and turns the flag back off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpBattleResult : MonoBehaviour
{
    public delegate void OnClickReturnCallBack();
    public delegate void OnClickHomeAndRunCallBack(Main.RunAfterInitDelegate cb);

    /// <summary>
    /// Cached panel root; null before Active and after Clear, and tested by every timed effect and
    /// by OnReplayUploadDone.
    /// </summary>
    public static Transform battleResultTr;
    /// <summary>
    /// Result being shown, set only by SetBalueBean and read by the timed effects.
    /// </summary>
    private static BattleResultBean _bean;
    private static OnClickReturnCallBack _homecallBack;
    private static OnClickHomeAndRunCallBack _homeandruncallBack;

    /// <summary>
    /// True only between a finished replay upload and the next share click; Clear leaves it as it
    /// is.
    /// </summary>
    public static bool CanReplayShare = false;

    /// <summary>
    /// Set by the caller before ShowResult; Clear resets both callbacks to null.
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

    /// <summary>
    /// Data holder for one PvP result. FirstVictory above 1 shows first-victory badges;
    /// UsedSoldiers holds Hashtables with "icon", "count" and "level" entries read by direct casts.
    /// </summary>
    public class BattleResultBean
    {
        private bool isWin;
        private int destryPercent;
        private int crystal;
        private int darkMatter;
        private int gas;
        private int junGong;
        private float rankadd;
        private int firstVictory;
        private ArrayList usedSoldiers = new ArrayList();

        public BattleResultBean() { }

        /// <summary>
        /// Rankadd goes to the Randadd property; usedSoldiers keeps the caller's list reference.
        /// </summary>
        public BattleResultBean(bool isWin, int destryPercent, int crystal, int darkMatter, int gas, int junGong, float Rankadd, ArrayList usedSoldiers, int firstVictory)
        {
            this.isWin = isWin;
            this.destryPercent = destryPercent;
            this.crystal = crystal;
            this.darkMatter = darkMatter;
            this.gas = gas;
            this.junGong = junGong;
            this.Randadd = Rankadd;
            this.usedSoldiers = usedSoldiers;
            this.firstVictory = firstVictory;
        }

        public bool IsWin
        {
            get { return isWin; }
            set { isWin = value; }
        }

        public int DestryPercent
        {
            get { return destryPercent; }
            set { destryPercent = value; }
        }

        public int Crystal
        {
            get { return crystal; }
            set { crystal = value; }
        }

        public int DarkMatter
        {
            get { return darkMatter; }
            set { darkMatter = value; }
        }

        public int Gas
        {
            get { return gas; }
            set { gas = value; }
        }

        public int JunGong
        {
            get { return junGong; }
            set { junGong = value; }
        }

        /// <summary>
        /// Rank bonus percentage, written into the Res row with one decimal place.
        /// </summary>
        public float Randadd
        {
            get { return rankadd; }
            set { rankadd = value; }
        }

        public ArrayList UsedSoldiers
        {
            get { return usedSoldiers; }
            set { usedSoldiers = value; }
        }

        public int FirstVictory
        {
            get { return firstVictory; }
            set { firstVictory = value; }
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
    /// Lays out the panel for the bean and schedules the reveal; needs battleResultTr from Active
    /// and returns unchanged when the panel or the bean is null. Win and lose variants of Button
    /// and Detail are toggled from IsWin.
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
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost").gameObject.SetActive(!_bean.IsWin);
        //胜利
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Win").gameObject.SetActive(_bean.IsWin);

        //失败
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Detail/Lost").gameObject.SetActive(!_bean.IsWin);
        //胜利
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Detail/Win").gameObject.SetActive(_bean.IsWin);

        #region 战斗士兵
        //Step 战斗使用士兵(不包括死亡的士兵)

        int count = _bean.UsedSoldiers.Count;
        //没有使用士兵，隐藏扣除士兵
        if (count == 0)
        {
            //隐藏使用的士兵

            battleResultTr.FindChild("xiaohao").gameObject.SetActive(false);

            // Without soldiers the xiaohao section stays hidden and Detail and Button move to the
            // fixed local positions (0,-50) and (0,70).
            battleResultTr.FindChild("Detail").localPosition = new Vector3(0, -50, 0);

            battleResultTr.FindChild("Button").localPosition = new Vector3(0, 70, 0);
        }
        else
        {
            // At most nine BattleUsedSoldierItem instances are created, one per entry in list
            // order; later entries are not shown. After the loop the row's x is set to
            // -52*count+42, so two soldiers give -62 and nine give -426.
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
                // A null instance skips this soldier without stopping the loop.
                Transform tr = UIManager.InstantiateToParent(GetBattlePrefabPath(name), UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/xiaohao/SoldierList"), name);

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
        // Destroy, Res, xiaohao and Button start hidden; the timed effects reveal them.
        battleResultTr.FindChild("Detail/Destroy").gameObject.SetActive(false);
        battleResultTr.FindChild("Detail/Res").gameObject.SetActive(false);
        battleResultTr.FindChild("xiaohao").gameObject.SetActive(false);
        battleResultTr.FindChild("Button").gameObject.SetActive(false);

        //Step 特效
        TimeManager.RunAfterTime(0.5f, BattleResultEffect1, null);
        // After the 0.5 s destruction step, resources show at 1 s, then soldiers at 1.5 s and
        // buttons at 2 s, or buttons at 1.5 s when no soldiers were used.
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
    /// Reveals the destruction group starting at alpha 0 and writes DestryPercent as a plain
    /// integer, so 85 becomes "85".
    /// </summary>
    public static void BattleResultEffect1(object args)
    {
        // Unity object truthiness: false when the transform is null, so a timer firing after Clear
        // does nothing.
        if (battleResultTr)
        {
            Transform destory = battleResultTr.Find("Detail/Destroy");
            destory.gameObject.GetComponent<UIPanel>().alpha = 0;
            destory.gameObject.SetActive(true);

            UILabel destoryPercentage = battleResultTr.FindChild("Detail/Destroy/Destroy").GetComponent<UILabel>();
            destoryPercentage.text = _bean.DestryPercent.ToString();
        }
    }

    /// <summary>
    /// Reveals the resource row starting at alpha 0 and writes the rank bonus with the "0.0"
    /// format, so 12.5 shows as 12.5 and 3 as 3.0. It then feeds crystal, dark matter, gas and
    /// JunGong to their SCNumScrollIconShaker components.
    /// </summary>
    public static void BattleResultEffect2(object args)
    {
        if (battleResultTr)
        {
            battleResultTr.FindChild("Detail/Res").gameObject.SetActive(true);
            Transform res = battleResultTr.Find("Detail/Res");
            res.gameObject.GetComponent<UIPanel>().alpha = 0;
            res.gameObject.SetActive(true);
            battleResultTr.FindChild("Detail/Res/rankadd").GetComponent<UILabel>().text = string.Format("(军衔加成{0}%)", ((BattleResultBean)_bean).Randadd.ToString("0.0"));
            // Only when FirstVictory is above 1 are the four badges shown and placed beside their
            // numbers. The Crystal label serves as a ruler: each amount is written into it, and
            // its printed width times its x-scale plus 20 becomes that badge's x. For example,
            // width 36 at scale 1 gives 56. Y and z keep their prefab values.
            if ((_bean as BattleResultBean).FirstVictory > 1)
            {
                Transform crystal_first = battleResultTr.FindChild("Detail/Res/Crystal/FirstVictory");
                Transform darkMatter_first = battleResultTr.FindChild("Detail/Res/DarkMatter/FirstVictory");
                Transform gas_first = battleResultTr.FindChild("Detail/Res/Gas/FirstVictory");
                Transform Jungong_first = battleResultTr.FindChild("Detail/Res/Jungong/FirstVictory");
                crystal_first.gameObject.SetActive(true);
                darkMatter_first.gameObject.SetActive(true);
                gas_first.gameObject.SetActive(true);
                Jungong_first.gameObject.SetActive(true);

                UILabel crystalLbl = battleResultTr.FindChild("Detail/Res/Crystal").GetComponent<UILabel>();
                crystalLbl.text = ((BattleResultBean)_bean).Crystal.ToString();
                float width = crystalLbl.printedSize.x * crystalLbl.transform.localScale.x + 20;
                crystal_first.localPosition = new Vector3(width, crystal_first.localPosition.y, crystal_first.localPosition.z);

                crystalLbl.text = ((BattleResultBean)_bean).DarkMatter.ToString();
                width = crystalLbl.printedSize.x * crystalLbl.transform.localScale.x + 20;
                darkMatter_first.localPosition = new Vector3(width, darkMatter_first.localPosition.y, darkMatter_first.localPosition.z);

                crystalLbl.text = ((BattleResultBean)_bean).Gas.ToString();
                width = crystalLbl.printedSize.x * crystalLbl.transform.localScale.x + 20;
                gas_first.localPosition = new Vector3(width, gas_first.localPosition.y, gas_first.localPosition.z);

                crystalLbl.text = ((BattleResultBean)_bean).JunGong.ToString();
                width = crystalLbl.printedSize.x * crystalLbl.transform.localScale.x + 20;
                Jungong_first.localPosition = new Vector3(width, Jungong_first.localPosition.y, Jungong_first.localPosition.z);
            }
            //资源数值
            SCNumScrollIconShaker crystalLabel = battleResultTr.FindChild("Detail/Res/Crystal").GetComponent<SCNumScrollIconShaker>();
            SCNumScrollIconShaker darkMatterLabel = battleResultTr.FindChild("Detail/Res/DarkMatter").GetComponent<SCNumScrollIconShaker>();
            SCNumScrollIconShaker gasLabel = battleResultTr.FindChild("Detail/Res/Gas").GetComponent<SCNumScrollIconShaker>();
            crystalLabel.Amount = ((BattleResultBean)_bean).Crystal;
            darkMatterLabel.Amount = ((BattleResultBean)_bean).DarkMatter;
            gasLabel.Amount = ((BattleResultBean)_bean).Gas;

            //军功
            SCNumScrollIconShaker junGongLabel = battleResultTr.FindChild("Detail/Res/Jungong").GetComponent<SCNumScrollIconShaker>();
            junGongLabel.Amount = ((BattleResultBean)_bean).JunGong;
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
    /// Shows or hides the panel, creating it on first use: cached transform first, then the scene
    /// object at the panel path, then an instance of the prefab from GetBattlePrefabPath. A newly
    /// found panel gets scale 1; if every lookup fails an error is logged and battleResultTr stays
    /// null.
    /// </summary>
    public static void Active(bool active)
    {
        if (battleResultTr != null)
        {
            battleResultTr.gameObject.SetActive(active);
        }
        else
        {
            battleResultTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult");

            if (battleResultTr == null)
            {
                string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult");
                battleResultTr = UIManager.GetOrCreateUI(
                     UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult"), panelName,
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
    /// Destroys the panel and resets the bean and both callbacks. GameObject.Destroy takes effect
    /// at the end of the frame, but battleResultTr is nulled at once, so the timed effects and
    /// OnReplayUploadDone stop touching the panel.
    /// </summary>
    public static void Clear()
    {
        if (battleResultTr != null)
        {
            GameObject.Destroy(battleResultTr.gameObject);
        }
        battleResultTr = null;
        _bean = null;
        ClickReturnCallBack = null;
        ClickHomeAndRunCallBack = null;
    }

    /// <summary>
    /// Hands StrengthGuide.Open to ClickHomeAndRunCallBack, then closes the panel; the callback
    /// runs before Clear because Clear nulls it.
    /// </summary>
    public static void OnLostBianQiang(UIEventSender sender)
    {
        if (ClickHomeAndRunCallBack != null)
        {
            ClickHomeAndRunCallBack(new Main.RunAfterInitDelegate(StrengthGuide.Open));
        }

        Clear();
    }

    /// <summary>
    /// Same flow with WeaponSystem.Open.
    /// </summary>
    public static void OnLostWeaponSet(UIEventSender sender)
    {
        if (ClickHomeAndRunCallBack != null)
        {
            ClickHomeAndRunCallBack(new Main.RunAfterInitDelegate(WeaponSystem.Open));
        }

        Clear();
    }

    /// <summary>
    /// Runs ClickReturnCallBack if set and closes the panel; the win-side home button routes here.
    /// </summary>
    public static void OnLostHome(UIEventSender sender)
    {
        if (ClickReturnCallBack != null)
        {
            ClickReturnCallBack();
        }

        Clear();
    }

    /// <summary>
    /// Ignored until OnReplayUploadDone has set CanReplayShare. Sends RPC 1080 with the battle id
    /// from FightCtrl.instance.fightLogic and shows a tip. It then clears the flag, so a second
    /// click sends nothing until the next upload. The panel stays open.
    /// </summary>
    public static void OnLostShare(UIEventSender sender)
    {
        if (CanReplayShare == false)
        {
            return;
        }

        int rpcId = 1080;

        System.Collections.Generic.List<object> _param = new System.Collections.Generic.List<object>();
        _param.Add(FightCtrl.instance.fightLogic.battleId);
        TcpRpc.Call(rpcId, _param);
        TinyTip.ShowTips("战况已分享到世界聊天频道");

        CanReplayShare = false;
    }

    public static void OnWinHome(UIEventSender sender)
    {
        OnLostHome(null);
    }

    /// <summary>
    /// The win-side share button uses the same one-shot flag.
    /// </summary>
    public static void OnWinShare(UIEventSender sender)
    {
        OnLostShare(null);
    }

    /// <summary>
    /// Called when the replay upload finishes; if the panel is gone it returns with the flag
    /// unchanged. Otherwise it enables sharing and rewrites both share buttons' labels and their bg
    /// sprites to button_01.
    /// </summary>
    public static void OnReplayUploadDone()
    {
        if (battleResultTr == null)
        {
            return;
        }

        CanReplayShare = true;
        UILabel win_lbl = battleResultTr.FindChild("Button/Win/Share/label").GetComponent<UILabel>();
        UILabel lose_lbl = battleResultTr.FindChild("Button/Lost/Share/label").GetComponent<UILabel>();

        win_lbl.text = "分享战况";
        lose_lbl.text = "分享战况";

        UISprite win_bg = battleResultTr.FindChild("Button/Win/Share/bg").GetComponent<UISprite>();
        UISprite lose_bg = battleResultTr.FindChild("Button/Lost/Share/bg").GetComponent<UISprite>();

        win_bg.spriteName = "button_01";
        lose_bg.spriteName = "button_01";
    }
}
