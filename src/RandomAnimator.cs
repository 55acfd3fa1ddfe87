/*
 * Loops an Animator between the named state for animLength seconds and a state named Stop for a
 * random from-to seconds, starting one second after Start. On a UI layer the Animator is disabled
 * and no loop begins.
 */
using UnityEngine;

public class RandomAnimator : MonoBehaviour {

	public string animaName;
	public Animator animator;
	public float animLength;
	public float from = 5;
	public float to = 10;
	
	// Use this for initialization
	void Start () {
		animator  =  GetComponent<Animator>();
		
		string layerName = LayerMask.LayerToName(gameObject.layer);
		
		if(layerName.StartsWith("UI"))
		{
			animator.enabled = false;
			return;
		}
		
		Invoke("StartAnim", 1);
		animator.enabled = true;
	}
	
	void StartAnim() {
		animator.Play(animaName);
		Invoke("StopAnim", animLength);
	}
	
	void StopAnim() {
		animator.Play("Stop");
		Invoke("StartAnim", Random.Range(from, to));
	}
}
