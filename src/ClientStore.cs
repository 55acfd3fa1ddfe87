/*
 * Persists client settings and cached data in Unity PlayerPrefs through static getters and
 * setters, each public pair bound to one fixed key. Private typed helpers wrap PlayerPrefs reads
 * in try/catch, so a failed read yields 0, 0f or an empty string instead of throwing. A static run
 * counter is refreshed whenever an audio volume is read, and SavePlayerPrefs then increments and
 * stores it. First-run volume defaults therefore depend on those reads happening before the save.
 * Notification entries are kept as one comma-separated string of type, uid and index triples.
 */
using UnityEngine;
using System;

public class ClientStore: MonoBehaviour
{
    static private string KEY_USER_ID = "uid";
    static private string KEY_USER_NAME = "username";
    static private string KEY_PASSWORD = "passwd";
    static private string KEY_QUALITY = "quality";

    static private string KEY_BG_AUDIO_VOLUME = "bg_audio_volume";
    static private string KEY_EFFECT_AUDIO_VOLUME = "effect_audio_volume";

    static private string KEY_RUN_TIMES = "run_times";

    /// <summary>
    /// Cached copy of the stored run count. Only the audio-volume getters load it, and SetRunTimes
    /// increments this cached value rather than rereading the key.
    /// </summary>
    static private int runTimes = 0;

    static private string KEY_SHOPINFO = "shopinfo";
    static private string KEY_EXPJUNGONG = "expjungonginfo";
    static private string KEY_ARENA = "arenainfo";
    static private string KEY_VIP = "vipinfo";
    static private string KEY_HOME = "homeinfo";

    static private string KEY_VID = "vid";

    static private string KEY_NOTIFICATION = "notice";

    /// <summary>
    /// Returns 0 both for a missing key and when the read throws, so callers cannot tell a stored 0
    /// from no value.
    /// </summary>
    static private int GetIntByKey(string k)
    {
        int val = 0;
        try
        {
            val = PlayerPrefs.GetInt(k);
        }
        catch (Exception ex)
        {

        }

        return val;
    }

    static private void SetIntByKey(string k, int v)
    {
        PlayerPrefs.SetInt(k, v);
    }

    static private string GetStringByKey(string k)
    {
        string val = string.Empty;
        try
        {
            val = PlayerPrefs.GetString(k);
        }
        catch (Exception err)
        {

        }
        return val;
    }

    static private void SetStringByKey(string k, string v)
    {
        PlayerPrefs.SetString(k, v);
    }

    /// <summary>
    /// Any nonzero stored int reads as true; a missing key reads as 0 and so as false.
    /// </summary>
    static private bool GetBooleanByKey(string k)
    {
        int intVal = GetIntByKey(k);

        return intVal == 0 ? false : true;

    }

    static private void SetBooleanByKey(string k, bool b)
    {
        int intVal = b ? 1 : 0;

        ClientStore.SetIntByKey(k, intVal);
    }

    static private float GetFloatByKey(string k)
    {
        float val = 0;
        try
        {
            val = PlayerPrefs.GetFloat(k);
        }
        catch (Exception ex)
        {

        }
        return val;
    }

    static private void SetFloatByKey(string k, float v)
    {
        PlayerPrefs.SetFloat(k, v);
    }

    static public String GetUserId()
    {
        return GetStringByKey(KEY_USER_ID);
    }
    static public void SetUserId(string uid)
    {
        SetStringByKey(KEY_USER_ID, uid);
    }

    static public String GetUserName()
    {
        return GetStringByKey(KEY_USER_NAME);
    }

    static public void SetUserName(string uname)
    {
        SetStringByKey(KEY_USER_NAME, uname);
    }

    static public String GetPassword()
    {
        return GetStringByKey(KEY_PASSWORD);
    }

    static public void SetPassword(string passwd)
    {
        SetStringByKey(KEY_PASSWORD, passwd);
    }

    static public int GetQuality()
    {
        int qualityLevel = GetIntByKey(KEY_QUALITY);
        return qualityLevel; 
    }

    static public void SetQuality(int level)
    {
        SetIntByKey(KEY_QUALITY, level);
    }

    /// <summary>
    /// While the stored run count is still 0, full volume 1.0 is returned instead of the stored
    /// float, which would read 0 when absent. The call also refreshes the cached runTimes that
    /// SetRunTimes builds on.
    /// </summary>
    static public float GetBgAudioVolume()
    {
        runTimes = ClientStore.GetRunTimes();
        float val = runTimes != 0 ? GetFloatByKey(KEY_BG_AUDIO_VOLUME) : 1.0f;
        return val;
    }

    static public void SetBgAudioVolume(float val)
    {
        SetFloatByKey(KEY_BG_AUDIO_VOLUME, val);
    }

    static public float GetEffectAudioVolume()
    {
        runTimes = ClientStore.GetRunTimes();

        float val = runTimes != 0 ? GetFloatByKey(KEY_EFFECT_AUDIO_VOLUME) : 1.0f;
        return val;
    }

    static public void SetEffectAudioVolume(float val)
    {
        SetFloatByKey(KEY_EFFECT_AUDIO_VOLUME, val);
    }

    static public int GetRunTimes()
    {
        return GetIntByKey(KEY_RUN_TIMES);
    }

    /// <summary>
    /// Pre-increments the cached count, so if no volume getter has loaded it this session it writes
    /// 1 whatever the stored value was.
    /// </summary>
    static public void SetRunTimes()
    {
        SetIntByKey(KEY_RUN_TIMES, ++runTimes);
    }

    /// <summary>
    /// Bumping the run count here makes later volume reads use the stored volumes instead of the
    /// 1.0 default.
    /// </summary>
    static public void SavePlayerPrefs()
    {
        SetRunTimes();
        AudioManager.SaveAudioVolume();
    }

    static public string GetShopInfo()
    {
        return GetStringByKey(KEY_SHOPINFO);
    }

    static public void SetShopInfo(string info)
    {
        SetStringByKey(KEY_SHOPINFO, info);
    }

    static public string GetExpJunGong()
    {
        return GetStringByKey(KEY_EXPJUNGONG);
    }

    static public void SetExpJunGong(string info)
    {
        SetStringByKey(KEY_EXPJUNGONG, info);
    }

    static public string GetArena()
    {
        return GetStringByKey(KEY_ARENA);
    }

    static public void SetArena(string info)
    {
        SetStringByKey(KEY_ARENA, info);
    }

    static public string GetVIP()
    {
        return GetStringByKey(KEY_VIP);
    }

    static public void SetVIP(string info)
    {
        SetStringByKey(KEY_VIP, info);
    }

    static public string GetHome()
    {
        return GetStringByKey(KEY_HOME);
    }

    static public void SetHome(string info)
    {
        SetStringByKey(KEY_HOME, info);
    }

    static public void SetVid(string vid)
    {
        SetStringByKey(KEY_VID, vid);
    }

    static public string GetVid()
    {
        return GetStringByKey(KEY_VID);
    }

    /// <summary>
    /// infos must hold at least three entries: type, uid and index. On an empty store the triple is
    /// written bare, and later ones are appended after a comma. For example, [a,1,5] gives "a,1,5",
    /// then [b,2,7] gives "a,1,5,b,2,7".
    /// </summary>
    static public void AddNoticeIndex(string[] infos)
    {
        string noticeStr = GetStringByKey(KEY_NOTIFICATION);
        if (string.IsNullOrEmpty(noticeStr))
        {
            noticeStr = infos[0] + "," + infos[1] + "," + infos[2]; //notice_type,Uid,notice_index
        }
        else
        {

            noticeStr = noticeStr + "," + infos[0] + "," + infos[1] + "," + infos[2];
        }
        SetNoticeIndex(noticeStr);
    }

    /// <summary>
    /// Finds the first triple whose type equals notice_type without its last character and whose
    /// uid matches. It cuts that triple from the stored string and returns its index, or an empty
    /// string if nothing matches. notice_type must be non-empty. Example: with store "a,1,5,b,2,7",
    /// a call with "b/" and "2" matches at i=3. The last "b,2,7" starts at 6, so the comma before
    /// it goes too, leaving "a,1,5", and "7" is returned.
    /// </summary>
    static public string DeleteNoticeIndex(string notice_type, string uid)
    {
        string noticeStr = GetNoticeIndex();
        string[] noticeList = noticeStr.Split(',');
        // 去掉末尾的/
        notice_type = notice_type.Substring(0, notice_type.Length - 1);
        // Steps by three because entries are flat type, uid, index triples.
        for (int i = 0; i < noticeList.Length; i = i + 3)
        {
            if (noticeList[i] == notice_type && noticeList[i + 1] == uid)
            {
                string str = noticeList[i] + "," + noticeList[i + 1] + "," + noticeList[i + 2];
                int index = noticeStr.LastIndexOf(str);
                // The first triple loses the comma after it, clamped to the string end so a lone
                // triple leaves an empty string. Later triples lose the comma before them instead.
                if (i == 0)
                {
                    noticeStr = noticeStr.Remove(index, Math.Min(str.Length + 1, noticeStr.Length - index));
                }
                else
                {
                    noticeStr = noticeStr.Remove(index - 1, str.Length + 1);
                }
                SetNoticeIndex(noticeStr);
                return noticeList[i + 2];
            }
        }
        return string.Empty;
    }

    static public string GetNoticeIndex()
    {
        return GetStringByKey(KEY_NOTIFICATION);
    }

    static public void SetNoticeIndex(string info)
    {
        SetStringByKey(KEY_NOTIFICATION, info);
    }  
}
