/*
 * Shows one rank panel: the player's current and next rank with thresholds and bonus, then a list
 * of every rank. Instance creates the panel and component once and stores the caller's callback.
 * The panel and the instance live in static fields shared by the static Clear and Hide. Clear
 * destroys the panel and resets both statics. When asked, it also calls the callback with true and
 * then drops it.
 */
using UnityEngine;
using System.Collections;

public class Rank : MonoBehaviour
{
	static GameObject myuilist;
    public delegate void RankActiveDelegate(bool active);
    public static RankActiveDelegate onRankActive;

    protected Rank() { }
    static Rank instance;
	private static string MAIN_UILIST_PATH= "UI/Panels/RankList";
    public void SetVisible(bool visible)
    {
        myuilist.SetActive(visible);	
        // onRankActive is invoked without a null check, so it has to be set through Instance
        // first.
        if(visible)
        onRankActive(false);//隐藏底部按钮
    }

    public static void Clear(bool doonRankActive)
    {
        if (myuilist)
        {
            Destroy(myuilist);
            instance = null;
			myuilist = null;
        }
        if (doonRankActive)
        {
            if(onRankActive != null)
            {
                onRankActive(true);
                //remove all reference
                onRankActive = null;
            }
        }
    }
	
    public static void Hide()
    {
        // Hides the panel but keeps both statics, so a later Instance call reuses it.
        if (myuilist)
        {
            myuilist.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Awake runs inside AddComponent in Instance, after myuilist is assigned, so both calls
        // can read it.
        InitUI();
        RegistrationList();
    }
    void RegistrationList()
    {
        //may have waring coz registeration function may called multiple times if prefab loaded  multiple times
        //so do NOT use prefab repeatly
        if (myuilist.transform.Find("background"))
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myuilist.transform.Find("background")), background2_callback);

        if (myuilist.transform.Find("close"))
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myuilist.transform.Find("close")), close_callback);
        // Points the scroll viewport at the scene object named Camera.
        myuilist.transform.Find("ScrollViewCamera").gameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
    }
    void background2_callback(System.Object args)
    {
        // A background click calls MainInfo.JustActive before tearing down. The close button only
        // tears down.
        MainInfo.JustActive();
        Clear(true);
    }
    void close_callback(System.Object args)
    {
        Clear(true);
    }
    IEnumerator YieldClear(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Clear(true);
    }
    private void InitUI()
    {
        var curLv = RankInfo.GetLevelByJungong(UserData.Instance.Jungong);
        // The next level is the current one plus one, so the exp label shows progress toward the
        // next threshold, e.g. "1200 / 1500".
        var nextLv = curLv + 1;

        UtilUnity.FindChild(myuilist.transform, "curRank").GetComponent<UILabel>().text = RankInfo.GetNameByLevel(curLv);
        UtilUnity.FindChild(myuilist.transform, "curRankExp").GetComponent<UILabel>().text =
            string.Format("{0} / {1}", UserData.Instance.Jungong, RankInfo.GetJunGong(nextLv));
        UtilUnity.FindChild(myuilist.transform, "curRankExtra").GetComponent<UILabel>().text =
            string.Format("{0}%", RankInfo.GetExtraRewardByLevel(curLv));

        UtilUnity.FindChild(myuilist.transform, "nextRank").GetComponent<UILabel>().text = RankInfo.GetNameByLevel(nextLv);
        UtilUnity.FindChild(myuilist.transform, "nextRankExtra").GetComponent<UILabel>().text =
            string.Format("{0}%",RankInfo.GetExtraRewardByLevel(nextLv));

		int count = RankInfo.GetMax();

        StartCoroutine(CreateRankList(count));
    }
	
    IEnumerator CreateRankList(int count)
    {
		// Waits half a second before building the rows.
		yield return new WaitForSeconds(0.5f);

        var listRoot = myuilist.transform.Find("rank").gameObject;
        var example = myuilist.transform.Find("rank/rankExample").gameObject;

        UIGrid grid = listRoot.GetComponent<UIGrid>();
		for(int i = 1;i <= count;i++)
		{
			GameObject tmp = Instantiate(example) as GameObject;
			tmp.transform.parent = listRoot.transform;
			tmp.transform.localPosition = Vector3.one;
			tmp.transform.localScale = Vector3.one;
			UtilUnity.FindChild(tmp.transform,"rankname").GetComponent<UILabel>().text = RankInfo.GetName(i);
			UtilUnity.FindChild(tmp.transform,"rankvalue").GetComponent<UILabel>().text = RankInfo.GetJunGong(i).ToString();
            var extra = RankInfo.GetExtraRewardByLevel(i);
            // Shows the bonus with one truncated decimal: for 12.37, (int) gives 12 and (0.37*10)
            // cast to int gives 3, so the label reads "12.3%".
            UtilUnity.FindChild(tmp.transform, "rankExtra").GetComponent<UILabel>().text = 
                string.Format("{0}.{1}%", (int)extra, (int)((extra - (int)extra)*10));

            // Repositions after every fifth row and after the last, pausing 0.05 s so rows appear
            // in batches; e.g. 12 ranks reposition at 5, 10 and 12.
            if (i % 5 == 0 || i == count)
            {
                grid.repositionNow = true;
                yield return new WaitForSeconds(0.05f);
            }
        }
        // The template row is hidden once all clones exist.
        example.SetActive(false);
	}
    public static Rank Instance(RankActiveDelegate cb)
    {
        if (instance == null)
        {
            // myuilist is assigned before AddComponent because Awake, which runs during
            // AddComponent, reads it.
            myuilist = UIManager.InstantiateToParent(MAIN_UILIST_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "RankList").gameObject;
            instance = myuilist.AddComponent<Rank>();
        }
        // Each call replaces the callback, even when the panel already exists.
        onRankActive = cb;
        return instance;
    }
}
