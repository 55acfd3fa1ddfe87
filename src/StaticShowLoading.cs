/*
 * Waits for a StaticShow object to exist, then loads three prefabs through AssetManager and
 * instantiates each one under StaticShow. It publishes MainScene, PveScene, the main scene's
 * Animation and its building parent through static fields. Start runs as a coroutine that yields
 * once per prefab and then removes itself with Main.DelModule. The animation helpers need
 * MainSceneAnimation to be set first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticShowLoading : MonoBehaviour {
	//单机地图
	public static GameObject MainScene = null;
	//爬塔地图
	public static GameObject PveScene = null;

	public static Animation MainSceneAnimation = null;

	public static Transform BuildingParentDuringAnimation = null;

	static Dictionary<string,string> staticGOTab = new Dictionary<string, string>{
		{"Static/BuildArea.prefab","BuildArea"},
		{"Static/scene.prefab","MainScene"},
		{"Static/pvescene.prefab","PveScene"},
	};
	IEnumerator Start () {
		GameObject staticRoot = null;
		while((staticRoot = GameObject.Find("StaticShow")) == null){
			yield return 1;
		}
		foreach(var kvp in staticGOTab){
			var path = kvp.Key;
			var name = kvp.Value;
			var prefab = (GameObject)AssetManager.GetAsset(path);
			var go = MonoBehaviour.Instantiate(prefab)as GameObject;
			go.name = name;
			if(name == "MainScene")
			{
				MainScene = go;
				MainSceneAnimation = MainScene.transform.Find("changjing_taikong").GetComponent<Animation>() as Animation;
				BuildingParentDuringAnimation = MainScene.transform.Find("changjing_taikong/changjing_dibiao");
				EndMainSceneAnimation();
			}
			if(name == "PveScene")
			{
				PveScene = go;
				PveScene.SetActive(false);
			}
			Transform tr = go.transform;
			Quaternion rot = tr.localRotation;
			Vector3 pos = tr.localPosition;
			// Setting the parent keeps the world pose, so the saved local rotation and position
			// are reapplied to place the prefab relative to StaticShow instead.
			tr.parent = staticRoot.transform;
			tr.localRotation = rot;
			tr.localPosition = pos;
			yield return 0;
		}
		Main.DelModule(this);
	}

	public static void  PlayMainSceneAnimation()
	{
		MainSceneAnimation.CrossFade("MainSceneAnimation");
	}

	public static  void EndMainSceneAnimation()
	{
		MainSceneAnimation.CrossFade("MainSceneAnimation");
		// Setting normalizedTime to 1 jumps the clip to its end, so the scene shows its final pose
		// instead of playing through.
		MainSceneAnimation["MainSceneAnimation"].normalizedTime = 1;
	}
}
