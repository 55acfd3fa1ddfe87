/*
 * Fades a building name panel in or out at double speed through two legacy Animation clips.
 * Showing reactivates the Name and bg children and starts the panel almost transparent. Hiding
 * starts fully opaque and deactivates the object 0.25 seconds later.
 */
using UnityEngine;
using System.Collections;

public class BuildingButtonNameEffect : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		gameObject.animation ["uipanelshowin05"].speed = 2f;
		gameObject.animation ["uipanelhidein05"].speed = 2f;
	}

	public void PlayEffect(bool active) {
		// Stopping the string-started coroutine keeps a pending hide from deactivating a panel
		// that is being shown again.
		StopCoroutine ("_DePlayEffect");
		gameObject.animation.Stop ();
		if (active) {
			transform.Find ("Name").gameObject.SetActive (true);
			transform.Find ("bg").gameObject.SetActive (true);
			gameObject.GetComponent<UIPanel>().alpha = 0.01f;
			gameObject.animation.Play ("uipanelshowin05");
		} else {
			gameObject.GetComponent<UIPanel>().alpha = 1;
			gameObject.animation.Play ("uipanelhidein05");
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("_DePlayEffect");			
			}			
		}
	}
	
	IEnumerator _DePlayEffect() {
		yield return new WaitForSeconds(0.25f);	// 动画时间和此处动画时间一致
		
		gameObject.SetActive (false);
	}
}
