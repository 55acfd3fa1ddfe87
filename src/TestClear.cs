/*
 * On click, starts one of three scene transitions on Main: isInit wins over isDelete, and the
 * fight scene is the fallback.
 */
using UnityEngine;

public class TestClear : MonoBehaviour
{
    public bool isDelete = false;
    public bool isInit = false;

	void OnClick()
	{
        if (isInit)
        {
            Main.InitSceneMain();
        }
        else if (isDelete)
        {
            Main.ReturnToLogin();
        }
        else
        {
            Main.InitSceneFight();
        }
	}
}
