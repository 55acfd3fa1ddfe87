/*
 * Downloads a URL into a caller-supplied stream through a coroutine run on this component.
 * BeginDownload stores the target and starts Download; callers poll HaveFinished, GetError, the
 * byte counts and GetProgress. A first request for bytes 0-1 checks whether the server answers
 * with a Content-Range header. If it does not, the whole file comes in one request. If it does,
 * the total size is read from that header, and ranges of at most 8 MiB are requested in order and
 * written at their offsets.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public class FileDownloader : MonoBehaviour
{
    /// <summary>
    /// Chunk size of 8 MiB; GetProgress also uses it to estimate a chunk still in flight.
    /// </summary>
    public const int CACHE_SIZE = 1024 * 1024 * 8;
    public const string HEADER_CONTENT_RANGE = "CONTENT-RANGE";
    public const string HEADER_RANGE = "Range";
    
    private string url;
    private Stream outStream;
    private string error;
    private bool finished;
    private int downloadedBytes;
    private int totalBytes;
    private WWW downloadWWW;
    
    private bool HaveContentRangeHeader(Dictionary<string, string> headers)
    {
        if (headers == null)
        {
            return false;
        }
        
        if (!headers.ContainsKey(HEADER_CONTENT_RANGE))
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Takes the number after the last '/', so "bytes 0-1/5000" gives 5000. It returns -1 when the
    /// header is missing. A tail that is not a number makes int.Parse throw.
    /// </summary>
    private int GetResponseTotalLength(Dictionary<string, string> headers)
    {
        if (!headers.ContainsKey(HEADER_CONTENT_RANGE))
        {
            return -1;
        }
        
        string totalRange = headers[HEADER_CONTENT_RANGE];
        string[] strs = totalRange.Split('/');
        int res = int.Parse(strs[strs.Length - 1]);
        return res;
    }
    
    private void MakeRangeHeader(Hashtable headers, int from, int to)
    {
        // Both ends are inclusive, so 0 to 1 asks for two bytes.
        string headerValue = string.Format("bytes={0}-{1}", from, to);
        headers[HEADER_RANGE] = headerValue;
    }

    private IEnumerator Download()
    {
        Hashtable headers = new Hashtable();
        headers.Clear();
        
        MakeRangeHeader(headers, 0, 1);
        WWW www = new WWW(url, null, headers);
        yield return www;
        
        // On any error the coroutine stops with error set, and finished stays false.
        if (www.error != null)
        {
            error = www.error;
            yield break;
        }
        
        // A reply without Content-Range means ranges are not honoured, so the full body is fetched
        // in one plain request.
        if (!HaveContentRangeHeader(www.responseHeaders))
        {
            www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                error = www.error;
                yield break;
            }
            // This path writes at the stream's current position and does not seek.
            outStream.Write(www.bytes, 0, www.bytes.Length);
            this.totalBytes = www.bytes.Length;
            downloadedBytes = this.totalBytes;
            finished = true;
            yield break;
        }
        
        int totalBytes = this.GetResponseTotalLength(www.responseHeaders);
        if (totalBytes < 0)
        {
            error = "bad file length";
            yield break;
        }
        this.totalBytes = GetResponseTotalLength(www.responseHeaders);
        downloadedBytes = 0;

        while (downloadedBytes < this.totalBytes)
        {
            // Example with 20,000,000 bytes: the ranges are 0-8,388,607, then
            // 8,388,608-16,777,215, then 16,777,216-19,999,999.
            int to = Mathf.Min(downloadedBytes + CACHE_SIZE - 1, this.totalBytes - 1);
            headers.Clear();
            MakeRangeHeader(headers, downloadedBytes, to);
            downloadWWW = new WWW(url, null, headers);
            yield return downloadWWW;
            
            if (downloadWWW.error != null)
            {
                error = downloadWWW.error;
                yield break;
            }
            
            // Each chunk is written at its own byte offset, so the stream must support Seek.
            outStream.Seek(downloadedBytes, SeekOrigin.Begin);
            outStream.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
            // Advances by the bytes actually received, so a short reply makes the next range start
            // where that reply ended.
            downloadedBytes += downloadWWW.bytes.Length;
        }
        
        // Clearing downloadWWW stops GetProgress from adding an in-flight estimate.
        finished = true;
        downloadWWW = null;
    }
    
    public bool HaveFinished()
    {
        return finished;
    }
    
    public string GetError()
    {
        return error;
    }
    
    public int GetDownloadedBytes()
    {
        return downloadedBytes;
    }
    
    public int GetTotalBytes()
    {
        return totalBytes;
    }
    
    /// <summary>
    /// Example: 8,388,608 of 20,000,000 bytes done, with the current request at 50%, gives
    /// (8,388,608 + 4,194,304) / 20,000,000, about 0.63. It returns 0 until the size is known.
    /// </summary>
    public float GetProgress()
    {
        if (totalBytes <= 0)
        {
            return 0;
        }
        
        if (finished)
        {
            return 1;
        }
        int curDownloadedBytes = downloadedBytes;
        
        if (downloadWWW != null)
        {
            curDownloadedBytes += (int)(downloadWWW.progress * CACHE_SIZE);
        }
        
        return (float)curDownloadedBytes / (float)totalBytes;
    }

    public void BeginDownload(string url, Stream outStream)
    {
        this.url = url;
        this.outStream = outStream;
        StartCoroutine(Download());
    }
}
