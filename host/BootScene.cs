// The boot scene's roots, built as the engine would load them from the scene file: the UI roots
// and cameras that the scripts find by absolute path (/UIRoot, /TopUIRoot, /NoticeUIRoot; the main
// camera carries the gesture reader),
// and Main, whose Awake and Start set up the resident modules and start the version check.
using UnityEngine;

public static class BootScene
{
    public static GameObject Build()
    {
        DataFile.Make();
        BuildUIRoot("UIRoot");
        BuildUIRoot("TopUIRoot");
        BuildUIRoot("NoticeUIRoot");
        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        // Over the base as the scene places it: at the home view that MainCamera glides back to,
        // looking down at the middle of the 50 by 50 cells, so a tap on the ground finds its cell.
        mainCamera.transform.position = new Vector3(-2.2f, 58.5f, -12.6f);
        mainCamera.transform.LookAt(new Vector3(25f, 0f, 25f));
        mainCamera.AddComponent<MainCamera>();
        mainCamera.AddComponent<FingerManager>();
        Child(mainCamera, "FrontCamera").AddComponent<Camera>().enabled = false;
        Child(new GameObject("3dUiRoot"), "3dUiPanel").AddComponent<UIPanel>();
        new GameObject("StaticShow");
        new GameObject("SoldierParent");
        GameObject main = new GameObject("Main");
        main.AddComponent<Main>();
        return main;
    }

    static void BuildUIRoot(string name)
    {
        GameObject root = new GameObject(name);
        GameObject camera = Child(root, "Camera");
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<UICamera>();
        Child(Child(camera, "Stretch"), "StretchPanel").AddComponent<UIPanel>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
