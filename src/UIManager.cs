using UnityEngine;

/// <summary>
/// The UI tree by path. Paths are absolute, "/UIRoot/Camera/Stretch/StretchPanel/...": the first
/// segment names a root (UIRoot, TopUIRoot, NoticeUIRoot), the rest is walked with
/// Transform.Find, so inactive panels are found too (GameObject.Find would skip them). Views are
/// instantiated from their prefab, loaded through AssetManager, under a parent given by path.
/// Main adds it as a module.
/// </summary>
public class UIManager : MonoBehaviour
{
    public const string PATH_STRETCH_PANEL = UIHierarchy.PATH_STRETCH_PANEL;
    /// <summary>
    /// The panel under which the common screens (training, results...) are opened.
    /// </summary>
    public const string CommonPanelPath = UIHierarchy.PATH_STRETCH_PANEL;

    /// <summary>
    /// A transform under the game's UI roots, or null if the path leads nowhere.
    /// </summary>
    public static Transform GetUITransform(string path)
    {
        return GetUITransformForAnyRoot(path);
    }

    /// <summary>
    /// A transform under any scene root, or null if the path leads nowhere.
    /// </summary>
    public static Transform GetUITransformForAnyRoot(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        string trimmed = path.TrimStart('/');
        int sep = trimmed.IndexOf('/');
        string rootName = sep < 0 ? trimmed : trimmed.Substring(0, sep);
        GameObject root = GameObject.Find(UIHierarchy.SEP + rootName);
        if (root == null)
            return null;
        if (sep < 0)
            return root.transform;
        return root.transform.Find(trimmed.Substring(sep + 1));
    }

    public static GameObject GetUIPrefab(string prefabPath)
    {
        return AssetManager.GetAsset(prefabPath) as GameObject;
    }

    /// <summary>
    /// Instantiates the prefab as a child named name of the UI node at parentPath, placed at the
    /// parent's origin with the parent's layer. Null if there is no such parent.
    /// </summary>
    public static Transform InstantiateToParent(string prefabPath, string parentPath, string name)
    {
        return CreateUnder(prefabPath, GetUITransform(parentPath), parentPath, name);
    }

    public static Transform InstantiateToAnyParent(string prefabPath, string parentPath, string name)
    {
        return CreateUnder(prefabPath, GetUITransformForAnyRoot(parentPath), parentPath, name);
    }

    /// <summary>
    /// The child childName of the node at parentPath, instantiated from prefabPath first if it is
    /// not there yet.
    /// </summary>
    public static Transform GetOrCreateUI(string parentPath, string childName, string prefabPath)
    {
        return GetOrCreate(GetUITransform(parentPath), parentPath, childName, prefabPath);
    }

    public static Transform GetOrCreateUIForAnyParent(string parentPath, string childName, string prefabPath)
    {
        return GetOrCreate(GetUITransformForAnyRoot(parentPath), parentPath, childName, prefabPath);
    }

    /// <summary>
    /// A new item for a grid: itemPath is the item's path under the grid ("/.../Grid/ItemName"),
    /// the item is instantiated under the grid with that name, and the caller lays it out.
    /// </summary>
    public static Transform InstantiateGirdItem(string itemPath, string prefabPath)
    {
        return InstantiateToAnyParent(prefabPath, UtilString.GetParentPath(itemPath), UtilString.GetChildName(itemPath));
    }

    /// <summary>
    /// Destroys a UI node. Destroy only takes effect at the end of the frame, so the node is
    /// renamed at once and a lookup or GetOrCreateUI in the same frame no longer finds it.
    /// </summary>
    public static void DestoryUI(Transform tr)
    {
        if (tr == null)
            return;
        tr.name = UIHierarchy.DESTROYED_NAME;
        Destroy(tr.gameObject);
    }

    public static void DestroyUITransform(string path)
    {
        DestoryUI(GetUITransformForAnyRoot(path));
    }

    /// <summary>
    /// True while the current touch is over a UI widget, so the scene below must not take it.
    /// </summary>
    public static bool IsUITouched()
    {
        return UICamera.hoveredObject != null;
    }

    /// <summary>
    /// Points the sprite at the atlas kept in the prefab at atlasPath.
    /// </summary>
    public static void ChangeAtlas(string atlasPath, UISprite sprite)
    {
        GameObject atlasObj = GetUIPrefab(atlasPath);
        if (atlasObj == null || sprite == null)
            return;
        sprite.atlas = atlasObj.GetComponent<UIAtlas>();
    }

    static Transform GetOrCreate(Transform parent, string parentPath, string childName, string prefabPath)
    {
        if (parent != null)
        {
            Transform child = parent.Find(childName);
            if (child != null)
                return child;
        }
        return CreateUnder(prefabPath, parent, parentPath, childName);
    }

    static Transform CreateUnder(string prefabPath, Transform parent, string parentPath, string name)
    {
        if (parent == null)
        {
            UtilLog.LogError("no UI parent at " + parentPath);
            return null;
        }

        GameObject prefab = GetUIPrefab(prefabPath);
        if (prefab == null)
        {
            UtilLog.LogError("no UI prefab " + prefabPath);
            return null;
        }

        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.name = name;
        Transform tr = go.transform;
        tr.parent = parent;
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        UtilUnity.SetLayerRecursive(tr, parent.gameObject.layer);
        return tr;
    }
}
