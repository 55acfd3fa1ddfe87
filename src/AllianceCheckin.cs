/*
 * Runs an alliance's daily check-in panel: a sorted list of members who checked in, a check-in
 * button and four reward packages. Awake caches the child widgets and attaches four
 * AllianceCheckinPackage components with ids 1 to 4. OnEnable asks AllianceDataStore for fresh
 * data. The data comes back later through UpdateCheckinInfo, which resizes the pooled member rows,
 * flips the button state and refreshes every package. Update keeps the checked-in count in step
 * with AllianceDataStore.CheckinInfo on every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceCheckin : MonoBehaviour
{
    private UILabel packageAmount;
    private UILabel checkinAmount;
    private Transform checkinBtn;

    private readonly List<AllianceCheckinPackage> packages = new List<AllianceCheckinPackage>();
    private List<string> memberDataSource = new List<string>();
    /// <summary>
    /// Row pool: rows are created on demand and never destroyed. Surplus rows are only hidden, so
    /// Count can exceed the number of members shown.
    /// </summary>
    private readonly List<AllianceCheckinItem> memberUiItems = new List<AllianceCheckinItem>();

    private UIDraggableCamera draggableCam;
    private GameObject checkInBtn_Choosed;
    private GameObject checkInBtn_UnChoosed;
    private UILabel checkInLb;

    /// <summary>
    /// Set only from info.Checked in UpdateCheckinInfo; while it is true, Checkin sends nothing.
    /// </summary>
    private bool isChecked = default(bool);

    public Transform CheckInBtn
    {
        get { return checkinBtn; }
    }
    void Awake()
    {
        packageAmount = transform.Find("Package List/Labels/Picked Value").GetComponent<UILabel>();
        checkinAmount = transform.Find("Checkedin List/Labels/Checkedin Value").GetComponent<UILabel>();

        checkinBtn = transform.Find("Checkin Btn");
        UIEventManager.RegisterClickEvent(checkinBtn.GetFullPath(), Checkin);
        draggableCam = transform.Find("Checkedin List/List/DraggableCam").GetComponent<UIDraggableCamera>();
        draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

        // Binds ids 1 to 4 to the children named AlliancePackage 1 to 4. The "/4" label and the
        // 1-to-4 key loop in AllianceDataStore.OnCheckinReturn rely on this count.
        for (int i = 0; i < 4; i++)
        {
            var package = transform.Find(string.Format("Package List/List/AlliancePackage {0}", i + 1)).gameObject.AddComponent<AllianceCheckinPackage>();
            package.SetId(i + 1);
            packages.Add(package);
        }

        checkInBtn_Choosed = checkinBtn.Find("Btn_Choosed").gameObject;
        checkInBtn_UnChoosed = checkinBtn.Find("Btn_UnChoosed").gameObject;
        checkInLb = checkinBtn.Find("CheckInLb").GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        // Alliance info is requested only while CurrentMember reads 0, but check-in info is
        // requested every time the panel is enabled.
        if (AllianceDataStore.Alliance.CurrentMember == 0)
        {
            AllianceDataStore.GetAllianceInfo();
        }
        AllianceDataStore.GetAllianceCheckinInfo();
    }

    private void Checkin(object args)
    {
        if (isChecked)
            return;
        TcpRpc.Call((int) RPCType.Checkin, new List<object>());
    }

    public void UpdateCheckinInfo(AllianceCheckinInfo info)
    {
        // No copy is taken, so the Sort below reorders info.Members itself.
        memberDataSource = info.Members;
        memberDataSource.Sort();

        // Adds only the shortfall: 10 members with 6 rows adds 4 rows. With no more members than
        // rows, the body never runs.
        for (var i = memberDataSource.Count - memberUiItems.Count; i > 0; i--)
        {
            AddCheckinItem();
        }

        for (var i = 0; i < memberDataSource.Count; i++)
        {
            memberUiItems[i].ApplyData(memberDataSource[i]);
            memberUiItems[i].gameObject.SetActive(true);
        }
        
        // Hides rows left over from a longer earlier list: 3 members with 10 rows hides rows 3 to
        // 9.
        for (var i = memberDataSource.Count; i < memberUiItems.Count; i++)
        {
            memberUiItems[i].gameObject.SetActive(false);
        }

        isChecked = info.Checked;

        if (isChecked)
        {
            checkInLb.text = "已签到";
            checkInBtn_Choosed.SetActive(false);
            checkInBtn_UnChoosed.SetActive(true);

        }
        else
        {
            checkInLb.text = "签到";
            checkInBtn_Choosed.SetActive(true);
            checkInBtn_UnChoosed.SetActive(false);
        }

        packageAmount.text = string.Format("{0}/4", info.PickLevel.Count);
        checkinAmount.text = string.Format("{0}/{1}", info.Members.Count, AllianceDataStore.Alliance.CurrentMember);
        foreach (var package in packages)
        {
            package.Refresh(info);
        }
        // Runs after any rows are added, so it also overrides the camera that AddCheckinItem set
        // on the new rows.
        EnableDrag();
    }

    void Update()
    {
        // CheckinInfo starts as an empty AllianceCheckinInfo whose Members is null until
        // OnCheckinInfoReturn stores a parsed reply, hence the guard.
        if (checkinAmount != null && AllianceDataStore.CheckinInfo.Members != null)
        {
            checkinAmount.text = string.Format("{0}/{1}", AllianceDataStore.CheckinInfo.Members.Count, AllianceDataStore.Alliance.CurrentMember);
        }
    }

    void EnableDrag()
    {
        foreach (var item in memberUiItems)
        {
            // Dragging is on only for more than 8 members: 8 members gives null, 9 gives
            // draggableCam.
            item.GetComponent<UIDragCamera>().draggableCamera = memberDataSource.Count > 8 ? draggableCam : null;
        }
    }

    void AddCheckinItem()
    {
        // The name suffix and the position both use the row count before this row is added, so the
        // fourth row is named with 3 and placed at y = -135.
        Transform checkinItem = UIManager.InstantiateToParent("UI/Alliance/AllianceCheckinItem",
                                                              "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Checkin Panel/Checkedin List/List",
                                                              "Check in Item " + memberUiItems.Count);
        checkinItem.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
        checkinItem.localPosition = new Vector3(0, -45 * memberUiItems.Count, 0);
        AllianceCheckinItem item = checkinItem.gameObject.AddComponent<AllianceCheckinItem>();
        item.InitComponents();
        memberUiItems.Add(item);
    }
}

/// <summary>
/// Check-in state as filled by AllianceDataStore.OnCheckinInfoReturn; every property keeps its
/// default (null, 0 or false) until it is set there.
/// </summary>
public class AllianceCheckinInfo {
  public AllianceCheckinInfo() {
  }

  public List<string> Members {
    get;

    set;
  }

  public List<int> PickLevel {
    get;

    set;
  }

  public int RewardLevel {
    get;

    set;
  }

  public bool Checked {
    get;

    set;
  }

  /// <summary>
  /// Keyed by package id. AllianceCheckinPackage.Refresh and OnCheckinReturn look up ids 1 to 4, so
  /// each of them must be present.
  /// </summary>
  public Dictionary<int, CheckinPackage> Packages {
    get;

    set;
  }
}

/// <summary>
/// RewardAmount is the threshold that OnCheckinReturn compares with the checked-in count. RewardId
/// selects the reward text and icon that a package shows.
/// </summary>
public class CheckinPackage {
  public CheckinPackage() {
  }

  public int RewardId {
    get;

    set;
  }

  public int RewardAmount {
    get;

    set;
  }
}
