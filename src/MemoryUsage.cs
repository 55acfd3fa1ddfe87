/*
 * Every five seconds, scans all loaded textures for one with a fixed name and shows its name,
 * format and runtime memory size on screen.
 */
using UnityEngine;
using System.Collections;

public class MemoryUsage : MonoBehaviour {

	private string text = string.Empty;


	// Use this for initialization
	void Start () {
		StartCoroutine(Record());
	}
	


	IEnumerator Record()
	{
		for(;;)
		{
			// The text is reset before each scan, so it goes blank once that texture is no longer
			// loaded.
			text = string.Empty;
			Object[] objs = Resources.FindObjectsOfTypeAll(typeof(Texture));
			foreach(var o in objs)
			{
				if (o.name == "jianzhuheji_01")
				{
					Texture2D t = (Texture2D)o;
					text = o.name + " - " + t.format + " - " + Profiler.GetRuntimeMemorySize(t);
				}
			}
			yield return new WaitForSeconds(5);
		}
	}


	void OnGUI()
	{
		GUI.Label(new Rect(0, 30, 500, 500), text);
	}

	void Update()
	{
	}
}
