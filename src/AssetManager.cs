using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets by their path under Resources ("UI/Panels/ArmyMenu", "Building/b1022.prefab"; the
/// extension may be given or not) and keeps each one once loaded. Main adds it as a module.
/// An asset with no file (art: models, effects, sounds, atlases) is handed out as a blank
/// placeholder of the kind its name implies: an empty clip for a sound, an empty texture for a
/// picture, an empty GameObject otherwise.
/// </summary>
public class AssetManager : MonoBehaviour
{
    private static AssetManager instance = null;
    private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    static readonly string[] AUDIO_EXTENSIONS = { ".mp3", ".ogg", ".wav" };
    static readonly string[] TEXTURE_EXTENSIONS = { ".png", ".jpg", ".tga" };

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance != this)
            return;
        instance = null;
        loaded.Clear();
    }

    public static Object GetAsset(string path)
    {
        Object asset;
        if (loaded.TryGetValue(path, out asset) && asset != null)
            return asset;

        string extension = Path.GetExtension(path).ToLowerInvariant();
        string resPath = extension.Length > 0 ? path.Substring(0, path.Length - extension.Length) : path;

        asset = Resources.Load(resPath);
        if (asset == null)
        {
            UtilLog.LogWarning("no asset file for " + path + ", using a blank one");
            asset = CreatePlaceholder(resPath, extension);
        }
        loaded[path] = asset;
        return asset;
    }

    static Object CreatePlaceholder(string resPath, string extension)
    {
        string name = Path.GetFileName(resPath);
        if (System.Array.IndexOf(AUDIO_EXTENSIONS, extension) >= 0 || resPath.StartsWith("Audio/"))
            return AudioClip.Create(name, 1, 1, 44100, false);
        if (System.Array.IndexOf(TEXTURE_EXTENSIONS, extension) >= 0)
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.name = name;
            return texture;
        }

        // Kept under the module so the blank stays out of the scene's roots; callers instantiate
        // it like any prefab.
        GameObject go = new GameObject(name);
        if (instance != null)
            go.transform.parent = instance.transform;
        return go;
    }
}
