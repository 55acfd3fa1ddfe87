/*
 * On every enable, sends the server the seconds since startup as a log entry, keyed by the current
 * guide step and this object's name.
 */
using UnityEngine;
using NewbieGuide;

public class NGSendLogToServer : MonoBehaviour
{

    void OnEnable()
    {
        string content = Time.realtimeSinceStartup.ToString();
        NewbieGuideRpc.SendGuideLog("New_Newbie_Step_" + NewbieGuideCtrl.GetCurGuideStep() + "_" + name, content );
    }
}
