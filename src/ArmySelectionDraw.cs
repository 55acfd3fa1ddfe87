/*
 * Briefly outlines a screen rectangle in green with a faint green fill, drawn after the camera
 * renders. The static Show call starts a coroutine on the last awakened instance, which stores the
 * rectangle and raises a shared flag for 0.2 seconds. OnPostRender draws only while that flag is
 * set and creates its line material on first use. Hide lowers the flag early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmySelectionDraw: MonoBehaviour
{
	static Rect frameRect = new Rect(100,100,100,100);
	static Material frameMat = null;
	static bool showFlag = false;
	static ArmySelectionDraw instance = null;

	void Awake()
	{
		instance = this;
	}

	void EnsureMat()
	{
		if( !frameMat ) {
			frameMat = new Material("Shader \"Lines/Colored Blended\" {SubShader { Tags {\"Queue\"=\"Overlay\"}  Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
            frameMat.hideFlags = HideFlags.HideAndDontSave;
			frameMat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	/// <summary>
	/// Unity calls OnPostRender only on components attached to a camera, so this script must sit on
	/// the rendering camera to draw anything.
	/// </summary>
	void OnPostRender()
	{
		if( !showFlag )
		    return;
		EnsureMat();
		GL.PushMatrix();
		frameMat.SetPass (0);
		// The pixel matrix lets the rectangle built from finger positions be used directly as
		// vertex coordinates.
		GL.LoadPixelMatrix();
		GL.Begin(GL.LINES);
		GL.Color(Color.green);
		// Lines mode joins vertices in pairs, so these four pairs trace the left, top, right and
		// bottom edges.
		GL.Vertex3(frameRect.xMin, frameRect.yMin, 0);
		GL.Vertex3(frameRect.xMin, frameRect.yMax, 0);
		GL.Vertex3(frameRect.xMin, frameRect.yMax, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMax, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMax, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMin, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMin, 0);
		GL.Vertex3(frameRect.xMin, frameRect.yMin, 0);
		GL.End();
				
		GL.Begin(GL.QUADS);
		GL.Color(new Color(0,1,0,0.1f));
		GL.Vertex3(frameRect.xMin, frameRect.yMin, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMin, 0);
		GL.Vertex3(frameRect.xMax, frameRect.yMax, 0);
		GL.Vertex3(frameRect.xMin, frameRect.yMax, 0);
		GL.End ();
		
				
		GL.PopMatrix();
	}
	
	void OnDestroy()
	{
		if( frameMat != null )
			Object.Destroy(frameMat);
		frameMat = null;
	}
	

	
	IEnumerator DealShow(Rect rc)
	{
		frameRect = rc;
		showFlag = true;
		yield return new WaitForSeconds(0.2f);
		showFlag = false;
	}


	
	public static void Show(Rect rc)
	{
		if( instance == null ) {
			UtilLog.LogError("no army selection frame script");
			return;
		}
		instance.StartCoroutine(instance.DealShow(rc));
	}
	

	
	public static void Hide()
	{
		showFlag = false;
	}

}
