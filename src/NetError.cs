/*
 * Error handlers for the network layer: each non-empty one first calls Net.Clear to drop the
 * socket and buffered data, then shows a message through Login.
 */
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 所有的错误均在这里处理
/// </summary>
public class NetError
{
    public static void OnUnkonwonError()
    {


    }

    public static void OnConnectError()
    {
        Net.Clear();
        Login.OnSocketErrorMsg("网络内部错误");
    }

    /// <summary>
    /// When Login is in the IsBlock state, the block error is shown instead of the generic
    /// disconnect message; OnReadZero does the same.
    /// </summary>
    public static void OnSocketSelectError()
    {
        Net.Clear();
        if (Login.state == Login.LoginState.IsBlock)
        {
            Login.ShowBlockError();
        }
        else
        {
            Login.OnSocketErrorMsg("网络异常，请检查您的网络连接或账号是否在别处登录");
        }
    }

    public static void OnReadError(int errorNumber)
    {
        Net.Clear();
        Login.OnSocketErrorMsg("数据接收错误");
    }

    public static void OnReadZero()
    {
        Net.Clear();
        if (Login.state == Login.LoginState.IsBlock)
        {
            Login.ShowBlockError();
        }
        else
        {
            Login.OnSocketErrorMsg("网络异常，请检查您的网络连接或账号是否在别处登录");
        }
    }


    public static void OnBadWriteBuffer()
    {
        Net.Clear();
        Login.OnSocketErrorMsg("发送数据为空");
    }

    public static void OnSocketReadException(SocketException e)
    {
        Net.Clear();
        Login.OnSocketErrorMsg("接收数据失败");
    }

    public static void OnSocketWriteException(SocketException e)
    {
        Net.Clear();
        Login.OnSocketErrorMsg("发送数据失败");
    }

    /// <summary>
    /// Reached from Net.DealErrorCode after OnConnect records a failed connect.
    /// </summary>
    public static void OnConnectException()
    {
        Net.Clear();
        Login.OnSocketErrorMsg("暂时无法连接服务器");
    }

    public static void OnNetError(string msg)
    {
        Net.Clear();
        Login.OnSocketErrorMsg(msg);
    }

}
