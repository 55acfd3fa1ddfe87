/*
 * Binds one row of the alliance list to an AllianceBrief. Awake caches the row's child labels and
 * its apply button and hooks the button click. ApplyData fills the labels and sets the button's
 * visibility from the brief. A click sends an RPC carrying the alliance Id, and ApplyPermission
 * can later override the button's visibility from the user's league membership.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class AllianceItem : MonoBehaviour {
  private UILabel rankLabel;
  private UILabel nameLabel;
  private UILabel levelLabel;
  private UILabel memberLabel;
  private UILabel expLabel;
  private Transform applyBtn;

  public AllianceBrief Alliance;
  public int Id {
    get {
      return Alliance.Id;
    }
  }

  void Awake() {
    rankLabel = transform.Find("Rank").GetComponent<UILabel>();
    nameLabel = transform.Find("Name").GetComponent<UILabel>();
    levelLabel = transform.Find("Level").GetComponent<UILabel>();
    memberLabel = transform.Find("Member").GetComponent<UILabel>();
    expLabel = transform.Find("Exp").GetComponent<UILabel>();
    applyBtn = transform.Find("ApplyBtn");

    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(applyBtn), OnApplyBtnClick);
  }

  void OnApplyBtnClick(object args) {
    // Command 2012 is sent with the row's alliance Id as its only parameter.
    int cmd = 2012;
    List<object> _params = new List<object>();
    _params.Add(Id);

    TcpRpc.Call(cmd, _params);
  }

  public void ApplyData(AllianceBrief brief) {
    Alliance = brief;

    rankLabel.text = Alliance.Rank.ToString();
    nameLabel.text = Alliance.Name;
    levelLabel.text = Alliance.Level.ToString();
    // Current and maximum members join as "current/max", for example 12 and 30 give "12/30".
    memberLabel.text = string.Format("{0}/{1}", Alliance.CurrentMember, Alliance.MaxMember);
    expLabel.text = Alliance.Exp.ToString();
    // The button shows for any Limitation value except 2, and a later ApplyPermission call
    // replaces this choice.
    applyBtn.gameObject.SetActive(Alliance.Limitation != 2);
  }

  public void ApplyPermission() {
    applyBtn.gameObject.SetActive(UserData.Instance.LeagueId == -1);
  }
}
