/*
 * When enabled, picks a random building of the configured type, eases the main camera onto it, and
 * after one second shows a click target. Clicking the target selects a building of that type
 * through CityBuildingCtrl, hides the target and swaps the active state of the two configured
 * object lists. TargetToClick stays hidden during the camera move, so it cannot be clicked early.
 */
using NewbieGuide;
using UnityEngine;
using System;
using System.Collections.Generic;

public class NGSelectBuilding : MonoBehaviour
{
    public string Type = "b1010";
    public GameObject TargetToClick;

    public GameObject[] ToActive;
    public GameObject[] ToUnActive;
    private GameObject targetBuilding;

    void OnEnable()
    {
        Debug.Log("screen  w = " + Screen.width + "  h = " + Screen.height);
        TargetToClick.SetActive(false);
        List<BuildingBase> list = CityBuildingCtrl.GetBuildingsByType(Type);
        if (list.Count == 0)
        {
            UtilLog.LogWarning("there is no buiding which type is :\t" + Type);
            return;
        }

        // Scales Random.value by the list size and truncates; with three buildings, a value of 0.5
        // gives index 1.
        int randomIndex = (int)(UnityEngine.Random.value * list.Count);
        targetBuilding = list[randomIndex].gameObject;

        StartCoroutine(FocusBuilding());
    }

    void SelectedTarget(UnityEngine.GameObject go)
    {
        CityBuildingCtrl.RandomSelectOneBuilding(Type);

        // Destroying the listener component discards the onClick handler that FocusBuilding
        // registered.
        Destroy(TargetToClick.GetComponent<UIEventListener>());
        TargetToClick.SetActive(false);

        for (int i = 0; i < ToActive.Length; i++)
        {
            ToActive[i].SetActive(true);
        }

        for (int i = 0; i < ToUnActive.Length; i++)
        {
            ToUnActive[i].SetActive(false);
        }
    }

    System.Collections.IEnumerator FocusBuilding()
    {
        MainCamera.Instance.EaseFocusAt(targetBuilding.transform.localPosition, 0f, new Vector2(0.5f, 0.5f), 1f);
        // Waits out the one-second ease, passed as the last argument above, before exposing the
        // click target.
        yield return new WaitForSeconds(1f);
        TargetToClick.SetActive(true);
        UIEventListener.Get(TargetToClick).onClick += SelectedTarget;
    }
}
