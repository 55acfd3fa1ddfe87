/*
 * Switches off a model's effect when its object sits on a layer whose name starts with UI. Self
 * mode stops emission on any particle system or legacy emitter, and Child mode deactivates the
 * object itself.
 */
using UnityEngine;

public class ModelEffectCtrl : MonoBehaviour {
	public enum CtrlType
	{
		Child,
		Self,
	}
	
	public CtrlType ctrlType = CtrlType.Child;

	// Use this for initialization
	void Start () {
		string layerName = LayerMask.LayerToName(gameObject.layer);
		
		bool enable = !layerName.StartsWith("UI");
		
		switch(ctrlType)
		{
		case CtrlType.Self:
			if(particleSystem)
			{
				particleSystem.enableEmission = enable;
			}
			if(particleEmitter)
			{
				particleEmitter.emit = enable;
			}
			break;
		case CtrlType.Child:
			gameObject.SetActive(enable);			
			break;
		default:
			break;
		}
	}
}
