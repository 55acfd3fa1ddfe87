/*
 * At start, shows the listed objects unless this object's layer name begins with UI.
 */
using UnityEngine;

public class WeixingzhanAniCtrl : MonoBehaviour {
    public Transform[] unActiveList;
	void Start () {
	    foreach(var item in unActiveList) {
            item.gameObject.SetActive(!LayerMask.LayerToName(this.gameObject.layer).StartsWith("UI"));
        }
	}

	void Update () {
	
	}
}
