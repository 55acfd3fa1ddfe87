/*
 * On Start, moves the main camera to toPosition. It eases the camera there over duration seconds,
 * or places it at once when duration is zero or negative.
 */
using UnityEngine;

namespace NewbieGuide
{
    /// <summary>
    /// 移动主摄像机
    /// </summary>
    public class NGTweenCamera : MonoBehaviour
    {
        public Vector3 toPosition = Vector3.zero;
        public float duration = 1; //移动时间,设置移动时间为0，则立刻移动到目标位置

        void Start()
        {
            if (duration <= 0)
            {
                MainCamera.Instance.transform.localPosition = toPosition;
            }
            else
            {
                MainCamera.Instance.StartEaseOutMove(toPosition, duration);
            }
        }
    }
}
