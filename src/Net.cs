/*
 * Keeps one TCP connection to the server and also runs HTTP requests as coroutines for HttpRpc.
 * InitTcp starts an asynchronous connect. Update then polls the socket each frame: it appends
 * received bytes to readData, cuts complete length-prefixed frames out of it and hands each one to
 * TcpRpc, and it flushes whatever TcpSend queued in writeBuffer. Failures are routed to NetError,
 * whose handlers call Clear, which resets the buffers, the error flag and the socket.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using MiniJSON;

public class Net : MonoBehaviour
{
    //--------------------接收处理---------------------------
    //缓存
    public static Net instance;
    /// <summary>
    /// Every frame starts with this many bytes holding the payload length, decoded by
    /// UtilString.BytesToInt.
    /// </summary>
    public static int RPC_HEADER_LENGTH = 4;
    int BUF_SIZE = 2048;
    /// <summary>
    /// readBuffer is reused for each Receive, readData collects bytes that do not yet form a whole
    /// frame, and writeBuffer holds queued outgoing bytes that Send has not yet accepted.
    /// </summary>
    byte[] readBuffer;
    byte[] readData;
    byte[] writeBuffer;
    //tcp连接和http加强
    Socket clientSocket;
    bool connecting = false;
    /// <summary>
    /// Static because OnConnect, which runs as the BeginConnect callback off the main thread, sets
    /// it, and DealTcp reads it on the next Update.
    /// </summary>
    static ErrorCode errorCode = ErrorCode.None;

    enum ErrorCode
    {
        None = 0,
        ConnectError = 1,
    }


    //执行
    void Awake()
    {
        instance = this;
        readBuffer = new byte[BUF_SIZE];
        readData = new byte[0];
        writeBuffer = new byte[0];
        errorCode = ErrorCode.None;
    }


    /// <summary>
    /// Returns to the same state as Awake and closes the socket, so half-received frames and
    /// still-queued bytes are discarded.
    /// </summary>
    void DoClear()
    {
        readBuffer = new byte[BUF_SIZE];
        readData = new byte[0];
        writeBuffer = new byte[0];
        errorCode = ErrorCode.None;
        if (null != clientSocket && clientSocket.Connected)
        {
            clientSocket.Close();
        }
        clientSocket = null;
    }

    void Update()
    {
        DealTcp();
    }

    void DealTcp()
    {
        // While an error is set, nothing is read or written; DealErrorCode reports it, and the
        // handler's Net.Clear sets it back to None, so the report happens once.
        if (errorCode != ErrorCode.None)
        {
            DealErrorCode();
            return;
        }

        if (null == clientSocket || !clientSocket.Connected)
        {
            return;
        }

        if (clientSocket.Poll(0, SelectMode.SelectError))
        {
            UtilLog.LogError("socket select error");
            NetError.OnSocketSelectError();
            return;
        }

        if (clientSocket.Poll(0, SelectMode.SelectRead))
        {
            try
            {
                // Each Receive reads at most BUF_SIZE (2048) bytes, so a larger frame arrives over
                // several Updates and is joined in readData.
                int receiveSize = clientSocket.Receive(readBuffer);
                if (receiveSize < 0)
                {
                    UtilLog.LogError("socket receive error:" + receiveSize);
                    NetError.OnReadError(receiveSize);
                    return;
                }
                else if (receiveSize == 0)
                {
                    UtilLog.LogError("socket read 0,可能是协议错误");
                    NetError.OnReadZero();
                    return;
                }

                byte[] readed = new byte[receiveSize];
                Array.Copy(readBuffer, readed, receiveSize);

                // Appends only the received bytes after the leftovers of earlier reads, so a frame
                // split across reads is rebuilt in order.
                byte[] readNew = new byte[readData.Length + readed.Length];
                readData.CopyTo(readNew, 0);
                readed.CopyTo(readNew, readData.Length);
                readData = readNew;

                DealRpcClient();
                
            }
            catch (SocketException e)
            {
                UtilLog.LogError("socket read exception:" + e);
                NetError.OnSocketReadException(e);
                return;
            }
        }


        if (clientSocket.Poll(0, SelectMode.SelectWrite))
        {
            int writeLen = writeBuffer.Length;
            if (writeLen > 0)
            {
                try
                {
                    // Send may accept fewer bytes than were queued: for example, with 100 bytes
                    // queued and 60 sent, the last 40 are copied from offset 60 into a new buffer
                    // and retried the next time the socket is writable.
                    int sendSize = clientSocket.Send(writeBuffer);
                    writeLen -= sendSize;
                    if (writeLen > 0)
                    {
                        byte[] newWriteBuffer = new byte[writeLen];
                        Array.Copy(writeBuffer, sendSize, newWriteBuffer, 0, writeLen);
                        writeBuffer = newWriteBuffer;
                    }
                    else if (writeLen == 0)
                    {
                        writeBuffer = new byte[0];
                    }
                    else
                    {
                        UtilLog.LogError("write buffer less than 0");
                        NetError.OnBadWriteBuffer();
                        return;
                    }
                }
                catch (SocketException e)
                {
                    // These codes mean the socket cannot take data right now, so the buffer is
                    // left as it is for the next Update and the connection is not treated as
                    // broken.
                    if (e.SocketErrorCode != SocketError.WouldBlock &&
                        e.SocketErrorCode != SocketError.IOPending &&
                        e.SocketErrorCode != SocketError.NoBufferSpaceAvailable)
                    {
                        UtilLog.LogError("socket write exception:" + e);
                        NetError.OnSocketWriteException(e);
                    }
                    return;
                }
            }
        }
    }

    void DealErrorCode()
    {
        if (errorCode == ErrorCode.ConnectError)
        {
            NetError.OnConnectException();
        }
    }

    /// <summary>
    /// Extracts as many whole frames as readData holds. For example, 10 bytes whose header reads 4
    /// yield a 4-byte frame from bytes 4 to 7, and the last 2 bytes stay in readData for the next
    /// read. If the length is not positive or the frame is still incomplete, the loop stops and the
    /// bytes remain buffered.
    /// </summary>
    void DealRpcClient()
    {
        while (true)
        {
			if (readData.Length < RPC_HEADER_LENGTH)
			{
				break;
			}
			byte[] readLengthData = new byte[RPC_HEADER_LENGTH];
			Array.Copy(readData, readLengthData, RPC_HEADER_LENGTH);
			int readLength = UtilString.BytesToInt(readLengthData);
			if (readLength > 0 && readData.Length >= readLength + RPC_HEADER_LENGTH)
            {
                byte[] rpcData = new byte[readLength];
                Array.Copy(readData, RPC_HEADER_LENGTH, rpcData, 0, readLength);
                int newReadLength = readData.Length - RPC_HEADER_LENGTH - readLength;
                if (newReadLength > 0)
                {
                    byte[] newReadData = new byte[newReadLength];
                    Array.Copy(readData, RPC_HEADER_LENGTH + readLength, newReadData, 0, newReadLength);
                    readData = newReadData;
                }
                else
                {
                    readData = new byte[0];
                }
                // The frame is handed over only after readData has been trimmed, so the next pass
                // of the loop starts at the following header.
                TcpRpc.OnRpcClient(rpcData);
            }
            else
            {
                break;
            }
        }
    }



    /// <summary>
    /// A failure is only recorded here; it is reported later by DealTcp on the main thread.
    /// </summary>
    void OnConnect(IAsyncResult ar)
    {
        try
        {
            Socket socket = (Socket)ar.AsyncState;
            socket.EndConnect(ar);
            connecting = false;
            return;
        }
        catch (Exception e)
        {
            UtilLog.LogError("socket connect failed:" + e);
            errorCode = ErrorCode.ConnectError;
            return;
        }
        finally
        {
            connecting = false;
        }
    }

    /// <summary>
    /// Coroutine started by HttpRpc on this component. A null form sends an empty body, and null
    /// headers become an empty table. The callback runs once the WWW finishes, whether or not it
    /// failed.
    /// </summary>
    public IEnumerator HttpSend(string url, Hashtable headers, WWWForm form, WWWCallback callback)
    {
        byte[] content;
        if (null == form)
        {
            content = new byte[0];
        }
        else
        {
            content = form.data;
        }

        if (null == headers)
        {
            headers = new Hashtable();
        }
        WWW www = new WWW(url, content, headers);

        yield return www;
        if (callback != null)
        {
			callback(www);
        }
    }
    /// <summary>
    /// Only queues the data; the bytes go out from DealTcp when the socket polls writable. Returns
    /// false when there is no socket, or when it is disconnected, in which case NetError.OnNetError
    /// also clears the connection.
    /// </summary>
    public bool TcpSend(byte[] tcpData)
    {
        if (null == instance || null == clientSocket)
        {
            return false;
        }
        if (!clientSocket.Connected)
        {
            NetError.OnNetError("网络异常，您已经掉线，请检查您的网络环境");
            return false;
        }
        int writeLen = writeBuffer.Length;
        byte[] newWriteBuffer = new byte[tcpData.Length  + writeLen];
        writeBuffer.CopyTo(newWriteBuffer, 0);
        tcpData.CopyTo(newWriteBuffer, writeLen);
        writeBuffer = newWriteBuffer;
        return true;
    }
    /// <summary>
    /// Ignored while a connect is pending; otherwise any previous socket is closed, with close
    /// errors ignored, before a new IPv4 TCP socket starts connecting.
    /// </summary>
    public void InitTcp(string ip, int port)
    {
        if (connecting)
        {
            return;
        }
        connecting = true;
        if (clientSocket != null)
        {
            try
            {
                clientSocket.Close();
            }
            catch (Exception)
            {
            }
        }
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        clientSocket.BeginConnect(ip, port, new AsyncCallback(OnConnect), clientSocket);
    }

    public bool HaveConnected()
    {
        if (null == clientSocket)
        {
            return false;
        }
        if (!clientSocket.Connected)
        {
            return false;
        }
        return true;
    }

    public static Net GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Clears this component's state and also the NewbieGuideCtrl state when that instance exists.
    /// </summary>
    public static void Clear()
    {
        if (null == instance)
        {
            return;
        }
        instance.DoClear();
        if (NewbieGuide.NewbieGuideCtrl.Instance != null)
            NewbieGuide.NewbieGuideCtrl.Clear();
    }
}
