/*
 * On start, asks each assigned font to put the characters of "FONT" at size 512 into its texture.
 * Null entries get a warning, and an empty or unset array does nothing.
 */
using UnityEngine;
using System.Collections;

public class FixFontConfusion : MonoBehaviour {

	public Font[] fonts;

	void Start ()
	{
		StartCoroutine(Fix());
	}

	IEnumerator Fix()
	{
		if (fonts == null || fonts.Length <= 0)
			yield break;
		foreach(Font font in fonts)
		{
			if (font == null)
				UtilLog.LogWarning("got bad font when fix");
			else
				font.RequestCharactersInTexture("FONT",512);
		}
	}
}
