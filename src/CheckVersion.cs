using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public class CheckVersion : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            this.GotoUpgradeResource();
            return;
        }

		this.StartCoroutine(this.GetVersionData());
	}

    public void TestProxyCall(string msg)
    {
        UtilLog.LogDebug("TestProxyCall was called");
        TinyTip.ShowTips("TEST PROXY CALL");
    }

    float mProgress = 0f;
    void Update()
    {
        if(mProgress <= 0f)
        {
            return;
        }

        string strShow;
        if(mProgress >= 1f)
        {
            strShow = "正在处理更新包";
        }
        else
        {
            strShow = "下载中";
        }

        if(mProgress - Loading.progress < 0.01f)
        {
            return;
        }

        Loading.ShowStage(strShow, mProgress, 1f);
    }

    string GetVersionDataURL()
    {
        return string.Format(Config.versionURLFormat, Config.chanelId);
    }

    string GetPackagePath(int versionCode)
    {
        string name;
        if(Application.platform == RuntimePlatform.Android)
        {
            name = string.Format("sc_{0}.apk", versionCode);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            name = string.Format("sc_{0}.ipa", versionCode);
        }
        else
        {
            name = string.Format("sc_{0}.apk", versionCode);
        }

        return Application.persistentDataPath + Path.DirectorySeparatorChar + name;
    }

    string GetPatchPath()
    {
        string name = "patch.zip";
        return Application.persistentDataPath + Path.DirectorySeparatorChar + name;
    }

    string GetDecompressPath()
    {
        string name = "patch_decompress.pat";
        return Application.persistentDataPath + Path.DirectorySeparatorChar + name;
    }

    bool CanInstallBySELDENOR()
    {
        return true;
    }

    void GotoUpgradeResource()
    {
		Main.AddModule(typeof(InitAssetLoading), "InitAssetLoading");
    }

    void GiveVersionAlert()
    {
        AlertDialog.ShowDialog(null, null, "版本更新", "请更新客户端", new string[]{"确定"}, AlertDialog.Style.Welcome);
    }

    void GiveError(string msg)
    {
        AlertDialog.ShowDialog(OnQuit, null, "版本更新", msg, new string[]{"确定"}, AlertDialog.Style.Error);
    }

    void Install(string path)
    {
        InstallAndroid(path);
    }

    bool GetPatchURLAndSize(Dictionary<int, object> patchTable, int versionCode, out string url, out int size)
    {
        url = string.Empty;
        size = 0;

        if(!patchTable.ContainsKey(versionCode))
        {
            return false;
        }

        try
        {
            List<object> patchInfo = (List<object>)patchTable[versionCode];
            url = (string)patchInfo[0];
            size = Convert.ToInt32(patchInfo[1]);
        }
        catch(Exception)
        {
            UtilLog.LogError("patch info error:" + versionCode);
            return false;
        }
        return true; 
    }

    IEnumerator DownloadAndPatch(string packageURL, int packageVersionCode, Dictionary<int, object> patchTable)
    {
        string curPackagePath = this.GetPackagePath(Config.versionCode);
        string latestPackagePath = this.GetPackagePath(packageVersionCode);

        FileInfo fi = new FileInfo(curPackagePath);
        int curPackageSize = 0;
        string patchURL;
        bool havePatch = GetPatchURLAndSize(patchTable, Config.versionCode, out patchURL, out curPackageSize);

        if(fi.Exists && havePatch && fi.Length == curPackageSize)
        {
            // patch for this version
            UtilLog.LogDebug("patch upgrade");

            // download patch
            Loading.BeginShow(Loading.LoadingType.NormalProgress);
            FileDownloader fd = this.gameObject.AddComponent<FileDownloader>();
            string patchPath = GetPatchPath();
            string decompressPath = GetDecompressPath();
            FileStream fs = File.Open(patchPath, FileMode.Create);
            fd.BeginDownload(patchURL, fs);
            while(true)
            {
                if(fd.GetError() != null)
                {
                    this.GiveError("下载更新包出错:" + fd.GetError());
                    fs.Close();
                    Destroy(fd);
                    yield break;
                }
                mProgress = fd.GetProgress();
                if(fd.HaveFinished())
                {
                    break;
                }
                yield return 1;
            }
            fs.Close();
            Destroy(fd);
            
            // decompress
            UtilCompress.ZipDecompressFile(patchPath, decompressPath);
            
            // patch
            Stream istream = File.OpenRead(curPackagePath);
            Stream ostream = File.OpenWrite(latestPackagePath);
            SELDENORDiffPatch.Apply(istream, () => {
                return File.Open(decompressPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }, ostream);
            ostream.Close();
            istream.Close();

            Loading.EndShow();

            // install
            Install(latestPackagePath);
        }
        else
        {
            // full download
            UtilLog.LogDebug("full upgrade");

            Loading.BeginShow(Loading.LoadingType.NormalProgress);

            string downloadURL = packageURL;

            FileDownloader fd = this.gameObject.AddComponent<FileDownloader>();
            FileStream fs = File.Open(latestPackagePath, FileMode.Create);
            fd.BeginDownload(downloadURL, fs);
            while(true)
            {
                if(fd.GetError() != null)
                {
                    this.GiveError("下载新客户端出错:" + fd.GetError());
                    fs.Close();
                    Destroy(fd);
                    yield break;
                }
                mProgress = fd.GetProgress();
                if(fd.HaveFinished())
                {
                    break;
                }
                yield return 1;
            }
            fs.Close();
            Destroy(fd);

            Loading.EndShow();

            // install
            Install(latestPackagePath);
        }
    }

    void OnChooseUpgrade(bool upgrade, object param)
    {
        if(!upgrade)
        {
            Main.DoQuit();
            return;
        }

        object[] data = (object[])param;
        string packageURL = (string)data[0];
        int packageVersionCode = (int)data[1];
        Dictionary<int, object> patchTable = (Dictionary<int, object>)data[2];

        if(string.IsNullOrEmpty(packageURL))
        {
            if(null == patchTable || patchTable.Count <= 0)
            {
                UtilLog.LogError("package url is null while patch table is empty");
                GiveError("没有更新内容");
                return;
            }
        }

        StartCoroutine(DownloadAndPatch(packageURL,
            packageVersionCode,
            patchTable));
    }

    void OnQuit(bool ok, object args)
    {
        if(!ok)
        {
            return;
        }
        Main.DoQuit();
    }

    IEnumerator GetVersionData()
    {
        string url = GetVersionDataURL();
        WWW www = new WWW(url);
        yield return www;

        if(www.error != null)
        {
            this.GiveError("网络不佳，请检查网络连接!");
            yield break;
        }

        string packageURL = string.Empty;
        string patchURL = string.Empty;
        Dictionary<int, object> patchTable = new Dictionary<int, object>();
        string dynamicCodeURL = string.Empty;

        string maintain = string.Empty;

        int versionCode;
        string title;
        string msg;
        try
        {
            Dictionary<string, object> versionData = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
            versionCode = Convert.ToInt32(versionData["version_code"]);
            title = (string)versionData["title"];
            msg = (string)versionData["msg"];
            packageURL = (string)versionData["download"];
            if(versionData.ContainsKey("dynamic_code"))
            {
                dynamicCodeURL = (string)versionData["dynamic_code"];
            }
            if(versionData.ContainsKey("patch"))
            {
                object oPatch = versionData["patch"];
                Dictionary<string, object> patches = (Dictionary<string, object>)oPatch;
                foreach(KeyValuePair<string, object> kvp in patches)
                {
                    int patchVersion = Convert.ToInt32(kvp.Key);
                    List<object> patchInfo = (List<object>)kvp.Value;
                    patchTable[patchVersion] = patchInfo;
                }
            }

            if(versionData.ContainsKey("maintenance"))
            {
                maintain = (string)versionData["maintenance"];
            }
        }
        catch(Exception e)
        {
            this.GiveError("获取版本信息出错，请联系客服QQ12345678");
            UtilLog.LogError(@"parse version error:" + e);
            yield break;
        }

        if(Config.chanelId != ConfigDef.ChanelId.AppleOfficial && !string.IsNullOrEmpty(dynamicCodeURL))
        {
            WWW codeWWW = new WWW(dynamicCodeURL);
            yield return codeWWW;
            if(codeWWW.error == null)
            {
                AssetBundle ab = codeWWW.assetBundle;
                if(ab != null)
                {
                    try 
                    {
                        TextAsset txt = (TextAsset)ab.mainAsset;
                        Assembly assembly = Assembly.Load(txt.bytes);
                        Type tp = assembly.GetType("SCDynamicCode");
                        if(null != tp)
                        {
                            Main.Instance.gameObject.AddComponent(tp);
                            MethodInfo mi = tp.GetMethod("Init");
                            Assembly assCaller = Assembly.GetExecutingAssembly();
                            if(null != mi)
                            {
                                mi.Invoke(null, new object[]{assCaller});
                            }
                        }
                    }
                    catch(Exception e) 
                    {
                        UtilLog.LogError("run dynamic code failed:" + e);
                    }
                }
            }
        }
        
        if(!string.IsNullOrEmpty(maintain))
        {
            AlertDialog.ShowDialogNoClose(OnQuit,
                null,
                "系统维护",
                maintain,
                new string[]{"退出"}, AlertDialog.Style.Welcome);
            yield break;
        }
        
        if(Config.versionCode >= versionCode)
        {
            GotoUpgradeResource();
        }
        else
        {
            if(!this.CanInstallBySELDENOR())
            {
                GiveVersionAlert();
                yield break;
            }

            if(string.IsNullOrEmpty(title))
            {
                title = "版本更新";
            }
            if(string.IsNullOrEmpty(msg))
            {
                msg = "请下载更新";
            }
            object[] args = new object[]{packageURL, versionCode, patchTable};
            AlertDialog.ShowDialog(OnChooseUpgrade,
                args,
                title,
                msg,
                new string[]{"确定"}, AlertDialog.Style.Welcome);
        }
    }

    void InstallAndroid(string path)
    {
		#if UNITY_ANDROID
		AndroidPlugin.CallInstallApp(path);
		#endif

    }

    void InstallIOS(string path)
    {
    }
}
