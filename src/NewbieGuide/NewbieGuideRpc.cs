/*
 * Wraps the guide's server calls. Progress replies come in through UpdateNewbieGuide, which
 * unpacks step and data and passes them to NewbieGuideCtrl. Outgoing calls store a step with a
 * data map, mark a step finished with the server time, or send a log key and text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NewbieGuideRpc
    {
        public static void UpdateNewbieGuide(object param)
        {
            // A null reply counts as step 0 with an empty map.
            int step = 0;
            Dictionary<string, object> data = null;
            if (param != null)
            {
                List<object> list = (List<object>)param;
                // The expected shape is a list whose first item is [step as long, data map].
                List<object> curMissionObj = (List<object>)list[0];
                step = (int)(long)curMissionObj[0];
                data = (Dictionary<string, object>)curMissionObj[1];
            }

            if (data == null)
            {
                data = new Dictionary<string, object>();
            }
            Debug.LogWarning("step === " + step);

            NewbieGuideCtrl.UpdateGuide(step, data);
        }

        public static void RefreshNewbieGuide()
        {
            TcpRpc.Call(1027, string.Empty); //获取新手引导步骤
        }

        public static void SetNewbieGuideInfo(int step, Dictionary<string, object> data)
        {
            if (data == null)
            {
                data = new Dictionary<string, object>();
            }
            List<object> param = new List<object>();
            param.Add(step);
            param.Add(data);
            TcpRpc.Call(1026, param); //设置新手引导步骤
        }

        public static void SendFinish(int step)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // The same key that OnUpdateGuide checks on incoming updates to end the guide.
            data["finishTime"] = TimeManager.GetServerTime();
            SetNewbieGuideInfo(step, data);
            EventHook.OnFinishNewbieGuide();
        }

        public static void SendGuideLog(string logKey, string logContent)
        {
            List<object> param = new List<object>();
            param.Add(logKey);
            param.Add(logContent);
            TcpRpc.Call(1049, param);   //统计新手引导log
        }
    }
}
