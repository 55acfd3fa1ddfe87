/*
 * Holds only the name and path strings for the UniversSuperSoldier UI prefab.
 */
using UnityEngine;

public class UIUniversSuperSoldier : MonoBehaviour
{

    #region for power

    public const string NAME_SP_SOLDIER_PREFAB = "UniversSuperSoldier";
    public const string PATH_SP_SOLDIER_PREFAB = "UI/Panels/UniversSuperSoldier";



    #endregion
}
