/*
 * Copies the bundled Database.db into persistent storage, then initialises the database, opens
 * login and removes this module.
 */
using System.Collections;
using UnityEngine;

public class InitAssetLoading : MonoBehaviour
{
	public InitAssetLoading ()
	{
	}
	void Start ()
	{
		StartCoroutine (InitDatabase ());
	}
	IEnumerator InitDatabase ()
	{
		string srcPath = System.IO.Path.Combine (Application.streamingAssetsPath, "Database.db");
		string dstPath = System.IO.Path.Combine (Application.persistentDataPath, "Database.db");

		// A URL-style path cannot be read by File.Copy, so the file is downloaded through WWW
		// first.
		if (srcPath.Contains ("://")) {
			WWW www = new WWW (srcPath);
			yield return www;
		
			System.IO.File.WriteAllBytes (dstPath, www.bytes);
		} else {
			System.IO.File.Copy (srcPath, dstPath, true);
		}
	
		DataManager.InitDatabase ();

		GotoLogin ();
		
		Main.DelModule (this);
	}

	void GotoLogin ()
	{
		Login.Init (false);
	}
	
}
