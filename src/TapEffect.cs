using UnityEngine;

/// <summary>
/// The ring that marks where the player tapped the ground, tinted with the tap's meaning (white
/// for a move, red for an attack). It fades by itself after a moment.
/// </summary>
public class TapEffect
{
    public const string PREFAB_TAP_EFFECT = "Effect/TapEffect.prefab";
    const float SHOW_TIME = 0.5f;

    /// <summary>
    /// screenPos is the finger's screen position; the ring goes to the ground point under it.
    /// </summary>
    public static void ShowTapEffect(Vector2 screenPos, Color color)
    {
        if (MainCamera.Instance == null)
            return;

        GameObject prefab = AssetManager.GetAsset(PREFAB_TAP_EFFECT) as GameObject;
        if (prefab == null)
            return;

        Vector3 groundPos = MainCamera.Instance.GetEyesightPos(screenPos);
        GameObject go = (GameObject)Object.Instantiate(prefab, groundPos, Quaternion.identity);
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
        {
            r.material.SetColor("_TintColor", color);
        }
        Object.Destroy(go, SHOW_TIME);
    }
}
