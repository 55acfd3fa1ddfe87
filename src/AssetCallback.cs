/*
 * Delegate taking one asset typed as System.Object, so each handler must cast it itself.
 */
using System;
using UnityEngine;

public delegate void AssetCallback(System.Object asset);
