/*
 * Drives the replay screen controls. Init finds the buttons, progress bar, speed label and panels
 * under fixed child names, then registers click handlers by each button's full path. The handlers
 * forward to ReplayManager's static slow-down, speed-up and end-playback calls. Init must run
 * before the update and show methods, which use the references it found.
 */
using System;
using UnityEngine;

public class ReplayUi: MonoBehaviour
{
    public Transform CloseBtn;
    public Transform SpeedUpBtn;
    public Transform SlowDownBtn;
    public UISlider Progress;
    public UILabel CurrentLabel;
    public Transform Loading;
    public Transform FinishPanel;
    public Transform FinishBtn;

    public void Init()
    {
        CloseBtn = transform.Find("Close");
        SpeedUpBtn = transform.Find("SpeedUp");
        SlowDownBtn = transform.Find("SlowDown");
        Progress = transform.Find("ProgressBar").GetComponent<UISlider>();
        CurrentLabel = transform.Find("CurrentSpeed").GetComponent<UILabel>();
        Loading = transform.Find("Loading");
        FinishPanel = transform.Find("Finish");
        FinishBtn = transform.Find("Finish/Btn");
        // Both the finish button and the close button end playback.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(FinishBtn), OnClosePlayBack);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(CloseBtn), OnClosePlayBack);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(SpeedUpBtn), OnSpeedUpPlayBack);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(SlowDownBtn), OnSlowDownPlayBack);
    }

    public void UpdateProgress(float value)
    {
        Progress.value = value;
        // Forces the slider to apply the new value right after the assignment.
        Progress.ForceUpdate();
    }

    public  void UpdateLabel(float currentSpeed)
    {
        // Half and quarter speed get fraction labels. Any other speed is truncated, so 2 shows "2
        // x" and 1.5 shows "1 x".
        if (Math.Abs(currentSpeed - 0.5f) < float.Epsilon)
        {
            CurrentLabel.text = "1/2 x";
        }
        else if (Math.Abs(currentSpeed - 0.25f) < float.Epsilon)
        {
            CurrentLabel.text = "1/4 x";
        }
        else
        {
            CurrentLabel.text = string.Format("{0} x", (int) currentSpeed);        
        }
    }

    private void OnSlowDownPlayBack(object args)
    {
        ReplayManager.SlowDown();
    }

    private void OnSpeedUpPlayBack(object args)
    {
        ReplayManager.SpeedUp();
    }

    private void OnClosePlayBack(object args)
    {
        ReplayManager.OnPlayBackEnd();
    }

    public void HideLoading()
    {
        Loading.gameObject.SetActive(false);
    }

    public void ShowFinish()
    {
        FinishPanel.gameObject.SetActive(true);
    }
}
