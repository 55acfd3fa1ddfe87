/*
 * Plays a sprite sheet of x columns and y rows by moving the main texture offset of the chosen
 * material one cell at a time. It runs left to right from the top row down, or the opposite way
 * when reverse is set.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {
    public float FPS = 15.0f;
	public int materialID;
    public int x;
    public int y;
	public bool reverse;
	private float xTiling;
	private float yTiling;
	private float xOffset;
	private float yOffset;
	
	private float xAccumulate;
	private float speed;
	
	private Material material;
	
	void Start()
    {
        xTiling = 1.0f / (float)x;
        yTiling = 1.0f / (float)y;
		
		if ( !reverse ) {
			xOffset = 0.0f;
			yOffset = 1.0f - yTiling;
		} else {
			xOffset = 1.0f - xTiling;
			yOffset = 0.0f;
		}
		
		xAccumulate = 0.0f;
		
		// Each frame adds speed times deltaTime, and a step happens once the total passes one cell
		// width, giving about FPS cells a second. For x = 4 and FPS 15, speed is 3.75 and a step
		// comes every 0.067 s.
		speed = FPS * (float)xTiling;
		
		// A materialID past the end of the renderer's material list falls back to
		// renderer.material.
		if ( materialID + 1 > renderer.materials.Length ) {
			material = renderer.material;
		} else {
			material = renderer.materials[materialID];
		}
		material.SetTextureScale ( "_MainTex" ,new Vector2 ( xTiling , yTiling ));
    }
	
	void Update () {
		xAccumulate += Time.deltaTime * speed;
		
		if ( xAccumulate > xTiling ) {
			if ( !reverse ) {
				xOffset += xTiling;
				if ( xOffset >= 1.0f ) {
					yOffset -= yTiling;
					if ( yOffset <= -yTiling ) {
						yOffset = 1.0f - yTiling;
					}
					xOffset = 0.0f;
				}
			} else {
				xOffset -= xTiling;
				if ( xOffset <= -xTiling ) {
					yOffset += yTiling;
					if ( yOffset >= 1.0f ) {
						yOffset = 0.0f;
					}
					xOffset = 1.0f - xTiling;
				}
			}
			xAccumulate = 0.0f;
		}

        material.SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));
	}
}
