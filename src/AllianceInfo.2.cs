using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The constructor fills random sample values; received data is expected to overwrite every field.
/// </summary>
public class AllianceBrief {
  public AllianceBrief() {
    Id = 1;
    Rank = UnityEngine.Random.Range(1, 99);
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 50);
    CurrentMember = UnityEngine.Random.Range(1, 50);
    MaxMember = 50;
    // Example: Level 10 gives BattleExp 9990, DonateExp 9990, Exp 19980 and NextExp 20979.
    BattleExp = Level * 999;
    DonateExp = Level * 999;
    Exp = BattleExp + DonateExp;
    NextExp = Exp + 999;
    Announcement = string.Empty;
    // Random.Range with ints excludes the upper bound, so this yields only 0 or 1, never 2.
    Limitation = UnityEngine.Random.Range(0, 2);
    JungongLimit = UnityEngine.Random.Range(1, 9999);
    QQ = string.Empty;
  }

  public int Id {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public int CurrentMember {
    get;

    set;
  }

  public int MaxMember {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public string Announcement {
    get;

    set;
  }

  public int NextExp {
    get;

    set;
  }

  public int Limitation {
    get;

    set;
  }

  public int JungongLimit {
    get;

    set;
  }

  public int BattleExp {
    get;

    set;
  }

  public int DonateExp {
    get;

    set;
  }

  public string QQ {
    get;

    set;
  }
}

public class AllianceDetail {
  public AllianceDetail() {
    Id = 1;
    Rank = UnityEngine.Random.Range(1, 99);
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 50);
    MaxMember = 50;
    BattleExp = Level * 999;
    DonateExp = Level * 999;
    Exp = BattleExp + DonateExp;
    NextExp = Exp + 999;
    Announcement = string.Empty;
    Limitation = UnityEngine.Random.Range(0, 2);
    JungongLimit = UnityEngine.Random.Range(1, 9999);
    Members = new List<AllianceMember>();
    Requests = new List<AllianceRequest>();
    QQ = string.Empty;
    CanApplyPresident = false;
  }

  public int Id {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  /// <summary>
  /// Derived from Members, so it cannot be set; it is 0 while Members is empty.
  /// </summary>
  public int CurrentMember {
    get {
      return Members.Count;
    }
  }

  public int MaxMember {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public string Announcement {
    get;

    set;
  }

  public int NextExp {
    get;

    set;
  }

  public int Limitation {
    get;

    set;
  }

  public int JungongLimit {
    get;

    set;
  }

  public List<AllianceMember> Members {
    get;

    set;
  }

  public List<AllianceRequest> Requests {
    get;

    set;
  }

  public int BattleExp {
    get;

    set;
  }

  public int DonateExp {
    get;

    set;
  }

  public string QQ {
    get;

    set;
  }

  public bool CanApplyPresident {
    get;

    set;
  }
}

public class AllianceMember {
  /// <summary>
  /// The counter is shared by every instance and never reset, so Ids keep rising for the life of
  /// the process.
  /// </summary>
  private static int id = 1;

  public AllianceMember() {
    Id = id++;
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 99);
    int title = UnityEngine.Random.Range(0, 4);
    // Maps 0..3 to 0, 16, 32 and 64; 48 is skipped.
    Title = (AllianceConsts.AllianceTitle)(byte)((title == 3 ? 4 : title) * 16);
    Exp = Level * 999;
    Rank = UnityEngine.Random.Range(1, 99);
  }

  public int Id {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public AllianceConsts.AllianceTitle Title {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public int OfflineTime {
    get;

    set;
  }
}

public class AllianceRequest {
  private static int id = 1;

  public AllianceRequest() {
    Id = id++;
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 99);
    Jungong = Level * 999;
  }

  public int Id {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public int Jungong {
    get;

    set;
  }
}
