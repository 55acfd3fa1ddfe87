// How the platform SDKs hand their answers to the game: the native side sends a message to a
// scene object by name (Unity's UnitySendMessage(objectName, method, arg)), and the engine calls
// that method on the object's scripts. Shared by the stand-ins in this folder.
using UnityEngine;

internal static class SdkMessage
{
    /// <summary>
    /// Sends method (with arg, or none when arg is null) to the object named objectName. As with
    /// UnitySendMessage, a message to an object that is not in the scene is dropped with a warning.
    /// </summary>
    internal static bool Send(string objectName, string method, string arg)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Debug.LogWarning("SDK message " + method + ": no object " + objectName);
            return false;
        }
        if (arg == null)
            go.SendMessage(method);
        else
            go.SendMessage(method, arg);
        return true;
    }
}
