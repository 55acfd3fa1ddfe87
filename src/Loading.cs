/*
 * Static controller for the loading screen. Active finds or creates the panel and caches its
 * parts, and OnSetShowType chooses which parts show for a LoadingType. ShowStage sets a target
 * fraction, and Update moves toward it gradually by writing the progress property, which pushes
 * the value to the slider and to the change callback. Close fires the stop callback, drops all
 * callbacks, hides everything and destroys the panel. The begin, pause and stop callbacks are each
 * cleared after firing once.
 */
using UnityEngine;
using System;

public class Loading : MonoBehaviour
{
	/// <summary>
	/// Step count of the current load; together with NowStep it gives the target fraction
	/// nowProgress.
	/// </summary>
	public static float TotalStep    = 1f;
	public static float NowStep      = 1f;
	/// <summary>
	/// Scales how fast the shown bar climbs toward the target; see Update.
	/// </summary>
	public static float LoadingSpeed = 1f;
    public static string loadInfo = string.Empty;

    // 起始进度
    public static float mProgress    = 1f;

    public enum LoadingType
    {
        None,           //无进度条

        LoginProgress,    //进度条_登陆
        NormalProgress,   //进度条_普通

        CircleBar,      //圆形
        LineBar,        //线形
        FightProgress,  //进度条 _战场
    }

    // 当前状态是加载
    public static LoadingType Type
    {
        get
        {
            return loadingType;
        }
    }

    // 设置进度条
    private static float _progress;

    // 进度条对象
    private static Transform loadingTr    = null;
    private static Transform progressTr   = null;
    private static Transform circleTr     = null;
    private static Transform lineTr       = null;
    private static Transform titleTr      = null;
    private static Transform tipsTr       = null;

    // 进度条
    private static UISlider progressSlider = null;

    // 版本号
    private static UILabel versionLabel = null;

    //三种进度状态信息显示
    //数字圆圈加载中   circleInfoLabel
    //进度条线加载 lineInfoLabel
    //进度条+版本号加载  progressInfoLabel
    private static UILabel circleInfoLabel = null;
    private static UILabel lineInfoLabel   = null;
    private static UILabel progressInfoLabel = null;

    /// <summary>
    /// Changed only by OnSetShowType, and only when the panel is loaded.
    /// </summary>
    private static LoadingType loadingType = LoadingType.None;

    public delegate void OnBegin();
    public delegate void OnPause();
    public delegate void OnStop();
    public delegate void OnChange();

    public static OnBegin  begin;
    public static OnPause  pause;
    public static OnChange change;
    public static OnStop   stop;

    private static Loading instance;

    public static float nextProgress = 0 ;
    /// <summary>
    /// Target fraction set by ShowStage.
    /// </summary>
    public static float nowProgress = 0 ;

    /// <summary>
    /// The fraction being animated; it climbs toward nowProgress each frame and starts each stage
    /// from the previous target.
    /// </summary>
    private static float delta = 0;

    public static Loading getInstance()
    {
        return instance;
    }

    void Awake()
    {
        // The panel starts hidden, with all of its parts off.
        instance = this;
        Active (false);
        OnSetShowType (LoadingType.None);
    }

	public static void BeginShow(LoadingType type)
	{
        // OnProgressStop deactivates this object, so it is switched back on here to let Update run
        // again.
        if(getInstance() != null)
            getInstance().gameObject.SetActive( true );

        Active (true);

        // The type is applied after Active so that the cached child transforms exist.
        OnSetShowType (type);

        OnProgressBegin ();

        // A new random tip is shown each time the screen opens.
        UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Tip").GetComponent<UILabel>().text = TipsInfo.RandomTip ();
	}
	
	public static void BeginShow(LoadingType type, float time)
	{
		BeginShow (type);
		// Timed variant: the screen closes itself through EndShow after the given time.
		TimeManager.RunAfterTime (time, OnTimeEnd, null);
	}
	
	public static void OnTimeEnd(object args)
	{
		EndShow ();
	}

    // 设置显示的流程
    public static void OnSetShowType(LoadingType type)
    {
        // Without a loaded panel the call is ignored and the current type is kept.
        if (loadingTr == null)
        {
            return;
        }

        loadingType = type;

        // Only this branch and the None branch set all six parts; the other types only switch
        // parts on, so they rely on the panel having been reset through None before.
        if (LoadingType.FightProgress == type) //战场进度条，数据提示，版本号、Title
        {
            circleTr.gameObject.SetActive(true);
            lineTr.gameObject.SetActive(false);
            progressTr.gameObject.SetActive(false);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(false);
        }
        else if (LoadingType.CircleBar == type)  //全局性普通加载，有数据提示
        {
            circleTr.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if (LoadingType.LineBar == type)   //全局性普通加载
        {
            lineTr.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if (LoadingType.LoginProgress == type)  //资源加载，Title、数据提示、版本号
        {
            progressTr.gameObject.SetActive(true);
            versionLabel.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if (LoadingType.NormalProgress == type) //全局性后台加载进度条，数据提示、Title
        {
            progressTr.gameObject.SetActive(true);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else    //关闭
        {
            circleTr.gameObject.SetActive(false);
            lineTr.gameObject.SetActive(false);
            progressTr.gameObject.SetActive(false);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(false);
            titleTr.gameObject.SetActive(false);
        }
    }

    // 初始化资源
    public static void InitLoading()
    {
        Main.AddModule (typeof(Loading), "Loading");
    }

    // 激活控件
    public static void Active(bool isActive)
    {
        // 加载结构体
        if (loadingTr != null)
        {
            // A cached panel is only toggled; a panel destroyed by DelLoading compares equal to
            // null in Unity, so the lookup below runs again and refreshes the cached parts.
            loadingTr.gameObject.SetActive (isActive);
            return;
        }

        // 初始化结构体
        loadingTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel");

        // 加载进度条
        if (loadingTr == null)
        {
            // No panel exists in the scene yet, so the prefab is instantiated under the parent
            // path, with the panel's own name choosing the prefab.
            string panelName = UtilString.GetChildName ("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel");

            loadingTr = UIManager.GetOrCreateUIForAnyParent (
                UtilString.GetParentPath("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel"),
                panelName,
                GetLoadingPrefabPath(panelName));
        }
        
        // 获取进度条
        if (loadingTr != null)
        {
            loadingTr.gameObject.SetActive (isActive);

            loadingTr.localScale = new Vector3 (1, 1, 1);
            
            circleTr   = UIManager.GetUITransformForAnyRoot ("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Circle");
            lineTr     = UIManager.GetUITransformForAnyRoot ("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Line");
            progressTr = UIManager.GetUITransformForAnyRoot ("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress");
            
            progressSlider = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/ProgressBar").GetComponent<UISlider>();
            versionLabel   = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/Version").GetComponent<UILabel>();

            circleInfoLabel   = UIManager.GetUITransformForAnyRoot ("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Circle/Info").GetComponent<UILabel>();
            lineInfoLabel     = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Line/Info").GetComponent<UILabel>();
            progressInfoLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/Info").GetComponent<UILabel>();

            tipsTr  = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Tip");
            titleTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Title");
            
            // The version text is set once per panel instance.
            versionLabel.text = "版本 " + Config.version;
        }
        else
        {
            UtilLog.LogError("Error can't find Loading PanelTr");
        }
    }

    // 显示进度
	public static void ShowStage(string loadInfo, float nowStep, float totalStep)
	{
        // Any pending pause callback fires once before the new stage starts.
        OnProgressPause ();

        TotalStep = totalStep;
        NowStep   = nowStep;

        //开始的时候让进度条跳秒
        delta = nowProgress ;
        // The animation restarts from the previous target: moving from step 1 of 4 to step 2 of 4
        // sets delta to 0.25 and nowProgress to 0.5.
        nowProgress = NowStep / TotalStep;
        Loading.loadInfo = loadInfo;
	}
	
    // 暂停
	public static void PauseShow()
	{
        // Snaps the shown bar to the target and stops the climb.
        progress = nowProgress ;
        delta = nowProgress;
	}

    // 结束显示
	private static void FinishShow()
	{
		// Two stages bring the animation to its end: with TotalStep 4, the first sets nowProgress
		// to 0.9975; the second then makes delta 0.9975 and nowProgress 1, which leaves a short
		// final climb.
		ShowStage (loadInfo, TotalStep - .01f, TotalStep);
		ShowStage (loadInfo, TotalStep, TotalStep);
	}

    // 关闭显示
    public static void EndShow()
	{
        if (loadingTr == null)
        {
            return;
        }
        Close ();

        // Unity defers Destroy, so loadingTr still counts as set here and the slider is reset to 0
        // before the panel goes.
        progress = 0;
	}

    // 切换显示
    public static void CutShow()
    {
        if (loadingTr == null)
        {
            return;
        }
        // Same steps as EndShow.
        Close();

        progress = 0;
    }

    // 刷新
    void Update()
    {
        if (loadingTr == null)
        {
            return;
        }

        // The circle and line types only copy loadInfo into their label and never animate
        // progress.
        if (loadingType == LoadingType.CircleBar)
        {
            setCircleInfo(loadInfo); //如果是圆形则不需要进度了
            return;
        }
        if (loadingType == LoadingType.LineBar)
        {
            setLineInfo(loadInfo); //如果是线形则不需要进度了
            return;
        }
        if (!loadingTr.gameObject.activeSelf && progressTr.gameObject.activeSelf) //如果是进度状态则break
        {
            return;
        }

        // The climb rate is LoadingSpeed/TotalStep per second, which is one step per second at
        // speed 1: with TotalStep 4 the bar gains 0.25 per second.
        float deltaAmount = Time.deltaTime * (LoadingSpeed/TotalStep);

        // While below the target, the bar shows delta and delta then grows; on overshoot the bar
        // is clamped to the exact target.
        if (delta <= nowProgress)
        {
            progress = delta;
            setProgressInfo(loadInfo);
			delta += deltaAmount;
            if (delta > nowProgress) //多个进度之间缓冲
            {
                progress = nowProgress;
            }
        }
        else
        {
            if (delta < nowProgress) //进度条跳秒
            {
                delta = nowProgress;
            }
            // Reached only after delta passes the target: the pending pause callback fires once,
            // and later frames find it cleared.
            OnProgressPause();
        }
    }

    // 进度属性
    public static float progress
    {
        get
        {
            return _progress;
        }
        // Every write updates the slider and calls change, so while the bar climbs, change is
        // called every frame.
        set
        {
            _progress = value;
            OnProgressChange();
        }
    }

    // 关闭
    public static void Close()
    {
        if (loadingTr == null)
        {
            return;
        }
        
        // 触发进度条隐藏事件
        OnProgressStop();

        // 恢复初始显示文字
        setProgressInfo("正在加载...");

        // Stop has already fired with the callbacks still set; dropping them keeps a later loading
        // session from firing handlers set for this one.
        change = null;
        stop   = null;
        pause  = null;
        begin  = null;

        // Hides every part so the next type starts from a blank panel.
        OnSetShowType(LoadingType.None);

        DelLoading();
    }

    // 删除对象
    public static void DelLoading()
    {
        // loadingTr stays set; Unity's null check treats it as null once the destruction
        // completes.
        if (loadingTr)
        {
            Destroy(loadingTr.gameObject);

        }
    }

    // 设置信息
    public static void SetInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }

        // Update shows the stored text in the label for the current type.
        loadInfo = info;
    }

    public static void setProgressInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }

        if (progressInfoLabel != null)
        {
            progressInfoLabel.text = info;
        }
    }

    public static void setCircleInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }

        if (progressInfoLabel != null)
        {
            circleInfoLabel.text = info;
        }
    }

    public static void setLineInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }

        if (progressInfoLabel != null)
        {
            lineInfoLabel.text = info;
        }
    }

    // 清理
    public static void Clear()
    {
        if (loadingTr != null)
        {
            UnityEngine.Object.Destroy (loadingTr.gameObject);
        }
        // Unlike Close, this also forgets the panel and resets the animation state, so the next
        // Active starts from scratch; progress is reset after loadingTr is cleared, so the slider
        // is not touched.
        loadingTr = null;
        delta = 0;
        progress = 0f;
        nowProgress = 0f;
        Main.DelModule(getInstance());
    }

    // 获取Loading路径
    private static string GetLoadingPrefabPath(string panelName)
    {
        // For the panel name "LoadingPanel" this gives "UI/Panels/LoadingPanel/LoadingPanel".
        return string.Format("UI/Panels/LoadingPanel/{0}", panelName);
    }

    #region PublicDelegate

    // 获取进度
    public float GetProgress()
    {
        return progress;
    }

    // 设置进度
    public void SetProgress(float newProgress)
    {
        progress = newProgress;
    }

    #endregion

    // 进度开始
    public static void OnProgressBegin()
    {
        UtilLog.LogNormal("OnProgressBegin");
        if (begin != null)
        {
            begin();
        }

        // One-shot: begin must be set again before the next BeginShow.
        begin = null;
    }

    // 进度改变
    public static void OnProgressChange()
    {
        // Values written before the panel exists are kept in _progress but not shown.
        if (loadingTr == null)
        {
            return;
        }

        progressSlider.value = progress;

        if (change != null)
        {
            change();
        }
    }

    // 暂停进度
    public static void OnProgressPause()
    {
        if (pause != null)
        {
            UtilLog.LogWarning("OnProgressPause");
            pause();
        }
        pause = null;
    }

    // 进度结束
    public static void OnProgressStop()
    {
        if (stop != null)
        {
            UtilLog.LogNormal("OnProgressStop");
            stop();
        }
        stop = null;

        // 隐藏进度条
        Loading obj = getInstance ();
        // Deactivating this object stops its Update until BeginShow turns it on again.
        if (obj != null) {
			obj.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// These setters replace any earlier handler rather than adding to it.
    /// </summary>
    public static void setOnProgressBegin(OnBegin begin)
    {
        Loading.begin = begin;
    }

    public static void setOnProgressPause(OnPause pause)
    {
        Loading.pause = pause;
    }

    public static void setOnProgressChange(OnChange change)
    {
        Loading.change = change;
    }

    public static void setOnProgressStop(OnStop stop)
    {
        Loading.stop = stop;
    }

}
