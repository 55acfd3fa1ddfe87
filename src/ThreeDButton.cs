/*
 * Makes a 3D scene object respond to taps. While enabled it registers a Tap handler with
 * FingerManager under order 5000 plus its event kind. On a tap it casts a ray from the main camera
 * through the tap point, and sends OnClick to this object if its collider is among the hits.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 使3D场景产生可点击的键
/// </summary>
public class ThreeDButton : MonoBehaviour
{
	public enum EventKind
	{
		None = 0,
		SpaceSystem ,
	};
	
	public EventKind eventKind;

	public ThreeDButton ()
	{
	}

	public int GetEventOrder()
	{
		// None gives 5000 and SpaceSystem gives 5001. Registering and unregistering use the same
		// order, so the two calls pair up.
		return (int)eventKind + 5000;
	}
	
	void OnEnable()
	{
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, GetEventOrder(), new FingerManager.GestureFunc(OnTap));
	}

	void OnDisable()
	{
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, GetEventOrder());
	}

	/// <summary>
	/// Returns false, meaning not handled, when the UI took the touch or this collider was not hit.
	/// The list's second element is the screen position.
	/// </summary>
	private bool OnTap(object param)
	{
		if(UIManager.IsUITouched())
			return false;
		List<object> list = (List<object>)param;
		Vector2 position = (Vector2)list[1];

		Ray ray = Camera.main.ScreenPointToRay(new Vector3(position.x, position.y, 0));
		// RaycastAll returns every hit, so colliders in front do not block this object.
		RaycastHit[] hits = Physics.RaycastAll(ray);
		bool isColliderHited = false;
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider.gameObject == gameObject)
			{
				isColliderHited = true;
				break;
			}
		}
		if (isColliderHited == false)
			return false;

		// DontRequireReceiver avoids an error when nothing on the object handles OnClick.
		gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
