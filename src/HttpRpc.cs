/*
 * Sends HTTP requests through coroutines on the Net component and turns the finished WWW into
 * JSON, plain text or zlib-decompressed text; when the request reported an error, these helpers
 * log it and return null. ClientInvoke packs an RPC id and payload into a JSON array and posts it
 * with the login token to clientInvokeURL. OnClientInvoke decodes the compressed JSON reply into a
 * list of entries, updating server time and dispatching each entry by its type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpRpc : MonoBehaviour
{
    /// <summary>
    /// Starts empty and has to be assigned before ClientInvoke, which posts to it as is.
    /// </summary>
    public static string clientInvokeURL = string.Empty;

    /// <summary>
    /// Same as HttpRequest, except that a missing Net instance is not logged.
    /// </summary>
    public static void HttpRequestWithoutLog(string url, Hashtable headers, WWWForm form, WWWCallback callback)
    {
        // Net.GetInstance returns the static instance set in Net.Awake, so a request made before
        // that Awake is dropped here and its callback never runs.
        Net net = Net.GetInstance();
        if (null == net)
         {
                return;
         }

        net.StartCoroutine(net.HttpSend(url, headers, form, callback));
    }
    public static void HttpRequest(string url, Hashtable headers, WWWForm form, WWWCallback callback)
    {
        Net net = Net.GetInstance();
        if (null == net)
        {
            UtilLog.LogError("net not inited when http request:" + url);
            return;
        }

        net.StartCoroutine(net.HttpSend(url, headers, form, callback));
    }

    public static object GetJsonResult(WWW www)
    {
        // The callback runs even when the request failed, so the error is checked first; a null
        // result means either a transport error or text that MiniJSON could not parse.
        if (www.error != null)
        {
            UtilLog.LogError("get json result error:" + www.error);
            return null;
        }
        try
        {
            object result = MiniJSON.Json.Deserialize(www.text);
            return result;
        }
        catch (Exception)
        {
            UtilLog.LogError("parse http json error:" + www.error);
            return null;
        }
    }

    public static string GetStringResult(WWW www)
    {
        if (www.error != null)
        {
            UtilLog.LogError("get string result error:" + www.error);
            return null;
        }
        return www.text;
    }

    public static string GetCompressedStringResult(WWW www)
    {
        if (www.error != null)
        {
            UtilLog.LogError("get compressed string result error:" + www.error);
            return null;
        }
        // An empty body gives null without logging, which OnClientInvoke treats as nothing to
        // dispatch.
        if (www.bytes == null || www.bytes.Length <= 0)
        {
            return null;
        }
        try
        {
            byte[] data = UtilCompress.zlibDecompress(www.bytes);
            string result = UtilString.BytesToString(data);
            return result;
        }
        catch (Exception e)
        {
            UtilLog.LogError("decompress error:" + e);
            return null;
        }
    }

    public static void OnClientInvoke(WWW www)
    {
        string rpcBacks = GetCompressedStringResult(www);
        if (string.IsNullOrEmpty(rpcBacks))
        {
            return;
        }
        // The reply is a JSON array of entries, and each entry is an array whose index 1 is the
        // RPC type, index 2 the result passed to the dispatcher and index 3 the server timestamp;
        // MiniJSON yields integers as long, hence the double casts.
        List<object> rpcs = (List<object>)MiniJSON.Json.Deserialize(rpcBacks);
        for (int i = 0; i < rpcs.Count; i++)
        {
             List<object> rpcData = (List<object>)rpcs[i];

             List<object> rpcHeader = (List<object>)rpcData[0];
             int rpcType = (int)((long)rpcData[1]);
             object rpcRessult = rpcData[2];

             int serverTimeStamp = (int)((long)rpcData[3]);
             // Server time is set before dispatch, so the handler for this entry already sees the
             // updated time.
             TimeManager.SetServerTime(serverTimeStamp);

            RpcDispatch.Dispatch(rpcType, rpcRessult);
        }
    }
    public static void ClientInvoke(int rpcId, object rpcData)
    {
        // The request body is the two-element JSON array [rpcId, rpcData], sent as the form field
        // "params" next to the login tokenKey.
        List<object> rpc = new List<object>();
        rpc.Add(rpcId);
        rpc.Add(rpcData);
        string postData = MiniJSON.Json.Serialize(rpc);

        WWWForm form = new WWWForm();
        form.AddField("tokenKey", Login.tokenKey);
        form.AddField("params", postData);
        HttpRequest(clientInvokeURL, null, form, OnClientInvoke);
        UtilLog.LogDebug("ClientInvoke:" + postData);
    }
    
}
