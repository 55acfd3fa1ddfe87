/*
 * Plays the object's default Animation clip for the length of the named clip, stops it, and waits
 * a random from-to seconds before playing again, looping through Invoke. The first play comes one
 * second after Start. The UI layer check runs on every start, so the loop ends on a UI layer.
 */
using UnityEngine;

public class RandomAnimCtrl : MonoBehaviour {

	public string animName;
	
	public float from = 5;

	public float to = 10;

	// Use this for initialization
	void Start () {
		
		Animation animation = gameObject.GetComponent<Animation>();
		Invoke("StartAnim", 1);
	}

	
	void StartAnim() {
		
		string layerName = LayerMask.LayerToName(gameObject.layer);
		
		// 在UI层播放
		if (layerName.StartsWith("UI")) {
			return;
		}
		
		Animation animation = gameObject.GetComponent<Animation>();
		if(!animation) {
			return;
		}
		
		// 播放动画
		animation.Play();
		// 取得动画时间
		float animTime = animation.GetClip(animName).length;
		// 快到时间后停止播放
		Invoke("StopAnim", animTime);
	}

	void StopAnim() {
		Animation animation = gameObject.GetComponent<Animation>();
		if(!animation) {
			return;
		}
		
		animation.Stop();
		float delay = Random.Range(from, to);

		Invoke("StartAnim", delay);
	}
}
