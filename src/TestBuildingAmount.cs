/*
 * Logs the current building count against the total as a warning on every frame.
 */
using UnityEngine;

public class TestBuildingAmount : MonoBehaviour
{
    void Update()
    {
        Debug.LogWarning(string.Format("{0}/{1}", CityBuildingCtrl.GetCurrentBuildingAmount(), UserData.GetTotalBuildingAmount()));
    }
}
