using System.Collections.Generic;

/// <summary>
/// All properties start null because the constructor assigns nothing, so readers must check before
/// use.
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

  public Dictionary<int, CheckinPackage> Packages {
    get;

    set;
  }
}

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
