/*
 * Holds one process-wide list of path strings in a static field.
 */
using UnityEngine;

public static class CacheAssets
{
    public static System.Collections.Generic.List<string> pathList = new System.Collections.Generic.List<string>();
}
