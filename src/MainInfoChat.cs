/*
 * Two-label ticker for the latest chat line. ShowChat puts the previous line in ChatT and an empty
 * ChatB at their rest poses, trims the new line to one wrapped line, gives it to ChatB and plays
 * both animations. isrunning marks a run in flight and is cleared by End. If the object is
 * inactive, playback is skipped and OnEnable later shows the new line straight in ChatT.
 */
using System;
using UnityEngine;

public class MainInfoChat : MonoBehaviour
{
    private UILabel ChatAll;

    private UILabel ChatT;

    private UILabel ChatB;

    /// <summary>
    /// Rest positions both labels are snapped back to before a run.
    /// </summary>
    private Vector3 ChatTPos = new Vector3(-66f, -9f);

    private Vector3 ChatBPos = new Vector3(-66f, -36f);

    private bool isrunning;

    private string chatlist = string.Empty;

    /// <summary>
    /// Resolves the labels once; a non-null ChatAll stands for all three having been found.
    /// </summary>
    private void Check()
    {
        if (ChatAll != null)
        {
            return;
        }
        this.ChatAll = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatAll").gameObject.GetComponent<UILabel>();
        this.ChatT = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatT").gameObject.GetComponent<UILabel>();
        this.ChatB = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn/ChatB").gameObject.GetComponent<UILabel>();
    }

    public void ShowChat(string chat)
    {
        this.Check();
        this.ChatT.gameObject.animation.Stop();
        this.ChatT.transform.localPosition = this.ChatTPos;
        this.ChatT.transform.localRotation = default(Quaternion);
        this.ChatT.alpha = 1f;
        this.ChatB.gameObject.animation.Stop();
        this.ChatB.transform.localPosition = this.ChatBPos;
        this.ChatB.transform.localRotation = default(Quaternion);
        this.ChatB.alpha = 0f;
        this.ChatT.text = this.chatlist;
        this.ChatB.text = string.Empty;
        this.ChatAll.UpdateNGUIText();
        // ChatAll's settings drive NGUIText, and the huge rect height leaves wrapping limited by
        // width only, so every wrapped line reaches the split.
        NGUIText.rectHeight = 1000000;
        NGUIText.Update(true);
        string source;
        NGUIText.WrapText(chat, out source);
        string[] array = source.Split('\n');
        int num = array.Length;
        // Example: a first line "Hello world" followed by more text becomes "Hello worl...".
        if (num > 1)
        {
            // A first line ending in the "[-]" colour close loses four characters before the
            // ellipsis, otherwise one where there is one to lose.
            if (array[0].Length >= 4 && array[0].EndsWith("[-]", StringComparison.Ordinal))
            {
                this.chatlist = array[0].Substring(0, array[0].Length - 4) + "...";
            }
            else
            {
                this.chatlist = array[0].Substring(0, Math.Max(0, array[0].Length - 1)) + "...";
            }
        }
        else
        {
            this.chatlist = array[0];
        }
        this.ChatB.text = this.chatlist;
        if (this.gameObject.activeInHierarchy)
        {
            this.ChatT.gameObject.animation.Play();
            this.ChatB.gameObject.animation.Play();
        }
        else
        {
            // isrunning is set just after this, so the call only resets labels left over from an
            // earlier run that End never closed.
            this.OnEnable();
        }
        this.isrunning = true;
    }

    public void End()
    {
        this.isrunning = false;
    }

    private void OnEnable()
    {
        // Only a run not yet closed by End needs resetting; ChatT then shows the newest line
        // directly.
        if (this.isrunning)
        {
            this.ChatT.gameObject.animation.Stop();
            this.ChatT.transform.localPosition = this.ChatTPos;
            this.ChatT.transform.localRotation = default(Quaternion);
            this.ChatT.alpha = 1f;
            this.ChatB.gameObject.animation.Stop();
            this.ChatB.transform.localPosition = this.ChatBPos;
            this.ChatB.transform.localRotation = default(Quaternion);
            this.ChatB.alpha = 0f;
            this.ChatT.text = this.chatlist;
            this.isrunning = false;
        }
    }
}
