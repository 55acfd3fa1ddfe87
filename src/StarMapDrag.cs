/*
 * Component whose drag-end callback logs the screen-centre position and triggers an area search.
 */
using UnityEngine;

public class StarMapDrag : MonoBehaviour
{
	void OnDragEnd ()
	{
		UtilLog.LogNormal(StarSystem.getNowScreenCenterPos());
		StarSystem.SeachArea ();
	}
}
