/*
 * Drives one building-menu button: it shows its icon and text, greys it out and disables its
 * collider when inactive, and plays show and hide animations through the legacy animation
 * component. PlayEffect restarts the object and, after a delay, reveals the Main child and plays
 * the start clip at the given speed. DePlayEffect plays the end clip faster, disables every child
 * collider and deactivates the object after 0.25 seconds. The delay stored by the show effect is
 * reused by HidePlayEffect to replay the end clip at the start speed.
 */
using UnityEngine;
using System.Collections;

public class BuildingButton : MonoBehaviour {
	public string Id;
	public string Text;
	public string Icon;
	public ArrayList args;
	
	public UISprite sprite;
	public BoxCollider box;
	
	private float _delay;
	
	private bool _isActive = true;
	
	public Color DisableColor = new Color(111f/255, 111f/255, 111f/255, 128f/255);
	public Color ActiveColor  = Color.white;
	
	void Start () {
		sprite = transform.Find("Main/Sprite").GetComponent<UISprite>();
		sprite.spriteName = Icon;
		
		transform.Find ("Main/Text").GetComponent<UILabel>().text = Text;
		box = transform.GetComponent<BoxCollider>();
	}
	
	public void SetActive(bool isActive) {
		if (!sprite) {
			sprite = transform.Find("Main/Sprite").GetComponent<UISprite>();
		}
		if (!box) {
			// Falls back to the collider on the Main child when Start has not yet cached one,
			// since SetActive may be called first.
			box = transform.Find ("Main").gameObject.GetComponent<BoxCollider>();		
		}
		_isActive = isActive;
		sprite.color = isActive ? ActiveColor : DisableColor;
		box.enabled = isActive;
	}
	
	/// <summary>
	/// Toggling off and on makes the object active so the coroutine can start, even if it was
	/// hidden.
	/// </summary>
	public void PlayEffect(float delay, float speed) {
		gameObject.SetActive (false);
		gameObject.SetActive (true);
		
		StartCoroutine(_PlayEffect(delay, speed));
	}
	
	IEnumerator _PlayEffect(float delay, float speed) {
		_delay = delay;
		transform.Find("Main").gameObject.SetActive (false);
		yield return new WaitForSeconds(delay);
		transform.Find("Main").gameObject.SetActive (true);
		animation["buildingbtnstart"].speed = speed;
		animation.Stop ();
		animation.Play ("buildingbtnstart");
		
		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider box in boxs) {
			box.enabled = _isActive;
		}
	}
	
	public void DePlayEffect() {
		gameObject.SetActive (false);
		gameObject.SetActive (true);
		// Example: a start speed of 2 gives an end speed of 4 / 2 = 2, and a start speed of 1
		// gives 4.
		animation["buildingbtnend"].speed = 4f / animation["buildingbtnstart"].speed;
		animation.Stop ();
		animation.Play ("buildingbtnend");
		
		BoxCollider[] boxs = gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider box in boxs) {
			box.enabled = false;
		}
		
		// The object may still be inactive through a parent, and StartCoroutine needs it active in
		// the hierarchy.
		if (gameObject.activeInHierarchy) {
			StartCoroutine(_DePlayEffect());
			StartCoroutine(HidePlayEffect());			
		}
	}
	
	/// <summary>
	/// Deactivating the object stops its coroutines, so this only runs when _delay is shorter than
	/// the 0.25 seconds before _DePlayEffect hides it.
	/// </summary>
	IEnumerator HidePlayEffect() {
		yield return new WaitForSeconds(_delay);
		animation["buildingbtnend"].speed = animation["buildingbtnstart"].speed;
		animation.Stop ();
		animation.Play ("buildingbtnend");
	}
	
	IEnumerator _DePlayEffect() {
		yield return new WaitForSeconds(0.25f);	// 动画时间和此处动画时间一致
		
		gameObject.SetActive (false);
	}
	


}
