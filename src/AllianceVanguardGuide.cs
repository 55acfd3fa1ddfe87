/*
 * Wraps the guide overlay prefab: Init finds its background, dialog, label and Next button, and
 * sends Next clicks to AllianceVanguardMgr.OnNext, which advances the guide.
 */
using UnityEngine;
using System;

public class AllianceVanguardGuide : MonoBehaviour {
    public Transform Bg;
    public Transform Dialog;
    public UILabel Text;
    public Transform Next;

    public void Init() {
        Bg = transform.Find("Bg/Bg");
        Dialog = transform.Find("Dialog");
        Text = transform.Find("Dialog/Dialog/Label").GetComponent<UILabel>();
        Next = transform.Find("Dialog/Next");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Next), OnNext, null);
    }

    void OnNext(System.Object args) {
        AllianceVanguardMgr.Instance.OnNext();
    }

    /// <summary>
    /// Despite the parameter name, true activates the object and false hides it. The other Hide
    /// methods follow the same rule.
    /// </summary>
    public void HideBg(bool isHide) {
        Bg.gameObject.SetActive(isHide);
    }

    public void HideDialog(bool isHide) {
        Dialog.gameObject.SetActive(isHide);
    }

    public void HideNext(bool isHide) {
        Next.gameObject.SetActive(isHide);
    }

    public void SetText(string text) {
        Text.text = text;
    }

    public void Hide(bool isHide) {
        gameObject.SetActive(isHide);
    }
}
