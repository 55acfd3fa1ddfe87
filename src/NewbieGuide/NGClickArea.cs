/*
 * Guides the player to tap a circular map area. Awake places a flat marker prefab at areaPos,
 * scaled by radius. While the component is enabled, a tap handler converts screen taps to map
 * points. A tap within radius asks the guide controller to move all attacking soldiers to that
 * point and removes the marker. OnDestroy removes the marker if it still exists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGClickArea : NGBase
    {
        public Vector3 areaPos = Vector3.zero; // 地图坐标，Y不关心
        public float radius = 1f;               // 地图单位

        Transform guideAreaTr = null;

        void Awake()
        {
            if (guideAreaTr == null)
            {
                GameObject ngArea = AssetManager.GetAsset("Widget/ClickArea.prefab") as GameObject;
                GameObject go = Instantiate(ngArea) as GameObject;
                go.name = "NewbieGuideArea";
                guideAreaTr = go.transform;
            }
            // Lifts the marker just above the ground; this also changes areaPos itself, which the
            // tap distance check uses later.
            areaPos.y = 0.2f;
            guideAreaTr.localPosition = areaPos;
            // Multiplies the prefab's own scale, so radius 2 doubles its size; the 90° x rotation
            // then lays it flat on the map.
            guideAreaTr.localScale *= radius;
            guideAreaTr.localRotation = Quaternion.Euler(90f, 0f, 0f);
        }

        private bool OnTap(object param)
        {
            // The tap arrives as a list holding the finger index and then the screen position.
            List<object> args = param as List<object>;
            int fingerIndex = (int)args[0];
            Vector2 pos = (Vector2)args[1];

            Vector3 absPos = MainCamera.Instance.GetEyesightPos(pos);

            // Distance is measured in 3D against areaPos with its y of 0.2. A tap outside leaves
            // both the marker and the handler in place for the next tap.
            if (Vector3.Distance(absPos, areaPos) > radius)
            {
                //点击区域外
                return true;
            }

            if (NewbieGuideCtrl.Instance != null)
            {
                NewbieGuideCtrl.Instance.SendMessage("OnCmdMoveAllAttSoldiers", absPos);
            }
            if (guideAreaTr != null)
            {
                GameObject.Destroy(guideAreaTr.gameObject);
                guideAreaTr = null;
            }
            return true;
        }

        void OnEnable()
        {
            // Registered on enable and removed on disable, so taps are only handled while this
            // component is active.
            FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1, OnTap);
        }

        void OnDisable()
        {
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
        }

        void OnDestroy()
        {
            if (guideAreaTr != null)
            {
                GameObject.Destroy(guideAreaTr.gameObject);
            }
        }
    }
}
