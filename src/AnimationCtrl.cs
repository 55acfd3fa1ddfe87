/*
 * Alternates an Animation between a fixed idle clip and a randomly picked clip, each call
 * scheduling the next through Invoke. Start gives up on objects whose layer name begins with UI,
 * otherwise StartAnim runs one second later and plays the idle clip. ChangeAnim then flips the
 * stand flag on every call: after the idle clip it waits a random from-to pause plus the clip
 * length, after a random clip only that clip's length.
 */
using UnityEngine;

public class AnimationCtrl : MonoBehaviour {

	new public Animation animation;
	
	public string alwaysClipName;
	
	public string[] randomClipNames;
	
	public float from = 5;
	public float to = 10;
	
	private bool stand = true;
	
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();
		string layerName = LayerMask.LayerToName(gameObject.layer);
		
		if(layerName.StartsWith("UI"))
		{
			return;
		}
		
		Invoke("StartAnim", 1);
	}
	
	void StartAnim() {
		if(!animation) {
			return;
		}
		float delay = Random.Range(from, to) + animation.GetClip(alwaysClipName).length;
		animation.Play(alwaysClipName);
		// After this flip stand is false, so the first ChangeAnim picks a random clip.
		stand = !stand;
		Invoke("ChangeAnim", delay);
	}
	
	string GetRandomClipName() {
		// Scales Random.value into an index, so randomClipNames must hold at least one name.
		int index = (int)(Random.value * randomClipNames.Length);
		return randomClipNames[index];
	}
	
	void ChangeAnim() {
		 if(!animation) {
			return;
		}
		
		string clipName = stand ? alwaysClipName : GetRandomClipName();
		
		float delay = stand ? Random.Range(from, to) + animation.GetClip(clipName).length : animation.GetClip(clipName).length;
				
		animation.Play(clipName);
		stand = !stand;
		Invoke("ChangeAnim", delay);

	}
	
}
