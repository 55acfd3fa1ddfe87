/*
 * Turns a soldier's audio_list cell into a list of strings. When the soldier has no row, it logs
 * and returns an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

/// 语音信息
public class SoldierAudioInfo
{

    public static object GetCellValue(string id, string key)
    {
        return SoldierAudioData.GetValueByKey(id, key);
    }

    /**
      * 获取兵种命令对应的语音列表
      * */
    public static List<string> GetSoldierOrderAudio(string soldierType)
    {
        // A missing row gives null, and the cast keeps it null for the check below.
        object[] audios = (object[])GetCellValue(soldierType, "audio_list");
        List<string> tempList = new List<string>();
        if (audios == null)
        {
            UtilLog.LogNormal("no soldier audio data:" + soldierType);
            return tempList;
        }
        foreach (object audio in audios)
        {
            tempList.Add(audio.ToString());
        }
        return tempList;
    }
}
