/*
 * Holds timing experiments and input checks for trying things out. Two private methods time ten
 * million float and int multiplications and ten thousand tag searches using realtimeSinceStartup,
 * and another opens an alert dialog. When enabled, the component registers two-finger down and up
 * handlers with FingerManager that log a value taken from the event data.
 */
using System.Collections.Generic;

using UnityEngine;

class Test : MonoBehaviour
{
    Dictionary<string, string> d = new Dictionary<string, string>();

    string prefabPath = string.Empty;

    private void TestFloat()
    {
        float a = 1.111f;
        float b = 1.111f;
        float c = 0;

        float startTime = Time.realtimeSinceStartup;
        // b is squared on each pass, so it soon overflows to float infinity; the timing reflects
        // the loop and the multiplications, not a meaningful result.
        for (int i = 0; i < 10000000; ++ i)
        {
            b *= b;
        }
        float endTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal("Float * time:" + (endTime - startTime));

        int ai = 3333;
        int bi = 3323;
        int ci = 0;

        startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < 10000000; ++i)
        {
            // The int is squared on each pass as well, and in unchecked arithmetic it wraps around
            // instead of throwing.
            bi *= bi;
        }

        endTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal("Int * time:" + (endTime - startTime));
    }

    private void TestFindObjs()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        List<GameObject> playerObj = new List<GameObject>(objs);

        float startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < 10000; ++i)
        {
            GameObject.FindGameObjectsWithTag("Player");
        }
        float endTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal("TestFindObjs time:" + (endTime - startTime));


        // Times an empty loop of the same count and logs it under the same label as the search
        // loop.
        startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < 10000; ++i)
        {
        }

        endTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal("TestFindObjs time:" + (endTime - startTime));
    }

    void Awake()
    {
    }

	void Update () {
        if (Input.GetMouseButton(1))
        {
        }
	}

    /// <summary>
    /// Passes itself as the dialog callback, so each response opens another alert with a "BBB"
    /// button.
    /// </summary>
    void ShowAlert(bool ok, object args)
    {
        AlertDialog.ShowDialog(ShowAlert, null, "abc", "bcd:" + Time.deltaTime, new string[] { "BBB" }, AlertDialog.Style.BeAttack);
    }

    private void TestAlert()
    {
        AlertDialog.ShowDialog(ShowAlert, null, "abc", "bcd:" + Time.deltaTime,  new string[]{"AAA"},AlertDialog.Style.BeAttack);
    }

    void OnEnable()
    {
        FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersDown, 1, OnTwoFingersDown);
        FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersUp, 1, OnTwoFingersUp);
    }

    bool OnTwoFingersDown(object param)
    {
        // Expects param to be a List<object> whose item at index 4 is a boxed float; any other
        // shape makes the casts throw.
        List<object> data = (List<object>)param;
        float dis = (float)data[4];
        UtilLog.LogNormal("ON TWO FINGERS DOWN" + dis);
        
        return true;
    }

    bool OnTwoFingersUp(object param)
    {
        List<object> data = (List<object>)param;
        float dis = (float)data[4];
        UtilLog.LogNormal("ON TWO FINGERS UP" + dis);

        return true;
    }
}
