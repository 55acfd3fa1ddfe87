/*
 * Returns the "path" field of an audio entry from AudioData as a string.
 */
using UnityEngine;

public class AudioInfo
{

    public static string GetAudioPath(string audioId)
    {
        return (string)AudioData.GetValueByKey (audioId, "path");
    }
}
