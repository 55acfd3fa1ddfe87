/*
 * Singleton controller that moves the world camera from FingerManager gestures. A drag pans over
 * the ground plane, a pinch moves along the view direction, and every step goes through
 * ClampCamPos, which keeps the position inside the min/max box. When a gesture ends, an eased
 * coroutine glides the camera onward by the last step times a slide factor. lastMove is shared
 * between the move handlers, which write it, and the end handlers, which read it;
 * easeOutMoveRoutine holds the one tracked glide. Focus helpers, a shake and an intro move reuse
 * the same ground-plane and glide code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCamera : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken.
    /// </summary>
    static MainCamera instance;
    public static MainCamera Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    //范围限制
    public float minX = -40;
    public float maxX = 80;
    public float minY = 10;
    public float maxY = 80;
    public float minZ = -60;
    /// <summary>
    /// maxZ has no initializer, so it is 0 unless set in the Inspector, which makes the z range
    /// (-60, 0); all bounds are exclusive in ClampCamPos.
    /// </summary>
    public float maxZ;

    //拖动参数
    float moveSpeed = 1f;
    float zoomSpeed = 0.1f;

    /// <summary>
    /// When a gesture ends, the glide covers the last step times this factor: 5 for drags and 3 for
    /// pinches.
    /// </summary>
    float xySlide = 5f;
    float zSlide = 3f;

    /// <summary>
    /// Step from the latest move handler, stored before clamping; the begin handlers reset it.
    /// </summary>
    Vector3 lastMove = Vector2.zero;

    void OnEnable()
    {
        // All seven gestures register under key 9000, and OnDisable removes the same seven, so a
        // disabled camera receives no gestures.
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.DragBegin, 9000, OnDragBegin);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.DragMove, 9000, OnDragMove);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.DragEnd, 9000, OnDragEnd);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.PinchBegin, 9000, OnPinchBegin);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.PinchMove, 9000, OnPinchMove);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.PinchEnd, 9000, OnPinchEnd);
        FingerManager.RegisterEvent(
                    FingerManager.GestureType.Tap, 9000, OnTap);
    }

    void OnDisable()
    {
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.DragBegin, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.DragMove, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.DragEnd, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.PinchBegin, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.PinchMove, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.PinchEnd, 9000);
        FingerManager.UnregisterEvent(
                    FingerManager.GestureType.Tap, 9000);
    }

    public bool CanMoveCamera()
    {
        if(UIManager.IsUITouched ())
        {
            return false;
        }

        if(NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return false;
        }

        return true;
    }

    public Vector3 GetEyesightPos(Vector2 screenPos)
    {
        Vector3 pos = Vector3.forward;
        Vector3 normal = Vector3.up;

        // Intersects the ray through the screen point with the ground plane y = 0, the plane
        // through (0,0,1) with normal up.
        Ray ray = this.camera.ScreenPointToRay(screenPos);

        // This reduces to d = -origin.y / direction.y: a ray from y = 50 with direction.y = -0.5
        // gives d = 100; direction.y = 0 divides by zero and gives infinite or NaN coordinates.
        float d = (Vector3.Dot(normal, pos) - Vector3.Dot(normal, ray.origin)) / Vector3.Dot(normal, ray.direction);

        Vector3 res = ray.origin + d * ray.direction;
        return res;

    }

    //根据手指滑动的距离计算相机的移动量
    public Vector3 GetXYMove(Vector2 fingerPos, Vector2 delta)
    {
        Vector3 src = GetEyesightPos(fingerPos-delta);
        Vector3 target = GetEyesightPos(fingerPos);
        // Moving the camera by this keeps the grabbed ground point under the finger, e.g. if the
        // current point lies 2 units further along +x, the camera moves 2 units along -x.
        Vector3 res = src - target;
        return res;
    }

    public Vector3 GetZMove(float delta)
    {
        // A positive delta moves along the camera's forward direction; a negative delta moves
        // back.
        Vector3 res = transform.localRotation * Vector3.forward * delta;
        return res;
    }
    //处理屏幕点击：第一个手指在点击位置创建士兵，第二个手指让所有士兵移动到点击位置
    bool OnFightTap(Vector2 fingerPos, int fingerIndex)
    {
        Vector3 pos = GetEyesightPos(fingerPos);
        //随机创建一个s001或s002士兵
        if (fingerIndex == 0)
        {
            // Range with int arguments excludes the upper bound, so index is 0 or 1 with even
            // odds.
            int index = UnityEngine.Random.Range(0, 2);
            if (index == 1)
            {
                SoldierUtil.NewSoldier("s001", pos); 
            }
            else
            {
                SoldierUtil.NewSoldier("s002", pos); 
            }
        }

        // CanSoldierMoveThere is given the screen position, while the order uses the ground
        // point's x and z.
        if (fingerIndex == 1 && Map.CanSoldierMoveThere(fingerPos))
        {
            foreach (KeyValuePair<int, Soldier> pair in SoldierUtil.soldierMap)
            {
                Soldier sol = pair.Value; 
                UtilLog.LogNormal("GiveMoveOrder");
                Vector2 mvto = new Vector2(pos.x, pos.z);
                sol.GiveMoveOrder(mvto, false);
            }
        }

        return true;
    }
    //单击游戏界面返回false
    public bool OnTap(object param)
    {
        return false;
    }

    IEnumerator EaseOutMove(Vector3 toPos, float time)
    {
        // A non-positive time ends the coroutine at once, without moving the camera to toPos.
        if (time <= 0)
            yield break;
        float passTime = 0;
        Vector3 startPos = transform.localPosition;
        Vector3 delta = toPos - startPos;

        while (passTime < time)
        {
            float factor = passTime / time;
            factor = Mathf.Clamp01(factor);
            // Sine ease-out: the factor rises fast and slows near the end, e.g. halfway it is
            // sin(π/4) ≈ 0.71; it is taken before passTime grows, so the first frame moves
            // nothing.
            factor = Mathf.Sin(0.5f * Mathf.PI * factor);
            passTime += Time.deltaTime;
            transform.localPosition = startPos + delta * factor;
            yield return 1;
        }

        // Snaps exactly onto toPos, since the last loop frame stops short of factor 1.
        transform.localPosition = toPos;
    }

    /// <summary>
    /// Kept so StopEaseOutMove can stop the running glide; only the latest one is tracked.
    /// </summary>
    IEnumerator easeOutMoveRoutine;

    public void StartEaseOutMove(Vector3 toPos, float time)
    {
        // Stopping first keeps two glides from writing the position at once.
        StopEaseOutMove();
        easeOutMoveRoutine = EaseOutMove(toPos, time);
        StartCoroutine(easeOutMoveRoutine);
    }


    private void StopEaseOutMove()
    {
        // Stops the glide most recently started by StartEaseOutMove.
        if (easeOutMoveRoutine != null)
        {
            StopCoroutine(easeOutMoveRoutine);
            easeOutMoveRoutine = null;
        }
    }

    public bool OnDragBegin(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        // Clearing lastMove means a drag with no move steps glides nowhere when it ends.
        lastMove = Vector3.zero;
        StopEaseOutMove();
        return true;
    }

    //目标位置超出范围时保持原位置
    private Vector3 ClampCamPos(Vector3 pos, Vector3 delta)
    {
        // All-or-nothing: if any axis lands on or past a bound, the whole step is dropped, e.g. x
        // = 79 with delta (2, 0, -1) gives 81 >= maxX 80 and returns pos, losing the z part too.
        Vector3 targetPos = pos + delta;

        if (targetPos.x <= minX || targetPos.x >= maxX)
        {
            return pos;
        }

        if (targetPos.y <= minY || targetPos.y >= maxY)
        {
            return pos;
        }

        if (targetPos.z <= minZ || targetPos.z >= maxZ)
        {
            return pos;
        }

        return targetPos;
    }

    //根据手指拖动移动相机，移动的时候做了范围限制。
    public bool OnDragMove(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        //param0 int 手指序号
        //param1 Vector2 手指当前位置
        //param2 Vector2 手指滑动的偏移量

        List<object> paramList = (List<object>)param;
        int fingerIndex = (int)paramList[0];
        Vector2 fingerPos = (Vector2)paramList[1];
        Vector2 delta = (Vector2)paramList[2];



        Vector3 move = GetXYMove(fingerPos, delta);
        move *= moveSpeed;

        transform.localPosition = ClampCamPos(transform.localPosition, move);

        // Stored before the clamp, so it holds the intended step even when ClampCamPos dropped it.
        lastMove = move;


        return true;
    }

    public bool OnDragEnd(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        // The glide aims at the position plus five times the last step, e.g. a step of (0.4, 0, 0)
        // aims 2 units on; if that leaves the box, the target is the current position and the
        // glide stays put.
        Vector3 adjust = ClampCamPos(transform.localPosition, lastMove * xySlide); 
        StartEaseOutMove(adjust, 0.3f);
        return true;
    }

    public bool OnPinchBegin(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        lastMove = Vector3.zero;
        StopEaseOutMove();
        return true;
    }
    
    //双指缩放，沿相机朝向移动
    public bool OnPinchMove(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        //param0 int 第一个手指索引
        //param1 Vector2 第一个手指位置
        //param2 int 第二个手指索引
        //param3 Vector2 第二个手指位置
        //param4 float 两个手指的间的距离变化

        List<object> paramList = (List<object>)param;
        int fingerIndex0 = (int)paramList[0];
        Vector2 fingerPos0 = (Vector2)paramList[1];

        int fingerIndex1 = (int)paramList[2];
        Vector2 fingerPos1 = (Vector2)paramList[3];

        float delta = (float)paramList[4];

        Vector3 move = GetZMove(delta);
        // E.g. a delta of 20 moves 2 units along the view direction.
        move *= zoomSpeed;

        transform.localPosition = ClampCamPos(transform.localPosition, move);

        lastMove = move;

        return true;
    }

    public bool OnPinchEnd(object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        Vector3 adjust = ClampCamPos(transform.localPosition, lastMove * zSlide); 
        StartEaseOutMove(adjust, 0.3f);

        return true;
    }

    //涉及到了地图的坐标移动到了屏幕上。
    public Vector2 GetScreenPos(Vector3 worldPos)
    {
        // WorldToScreenPoint returns a Vector3 whose z is depth; the conversion to Vector2 drops
        // it.
        return this.camera.WorldToScreenPoint(worldPos);
    }

    public Ray ScreenToRay(Vector2 screenPos)
    {
        return this.camera.ScreenPointToRay(screenPos);
    }

    //居中到目标点
    public void FocusAt(Vector3 targetPos, float deltaHeight, Vector2 screenRatio)
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        // screenRatio picks the anchor point, e.g. (0.5, 0.5) on 1920×1080 gives (960, 540); the
        // camera shifts so that targetPos lands under it.
        Vector2 screenPos = Vector2.Scale(screenSize, screenRatio);
        Vector3 oldPos = GetEyesightPos(screenPos);

        Vector3 delta = targetPos - oldPos;
        // The y part of the difference is replaced by deltaHeight, so the camera rises or falls by
        // exactly that much; the shift is clamped all-or-nothing like any other move.
        delta.y = deltaHeight;
        Vector3 newPos = ClampCamPos(transform.localPosition, delta);
        transform.localPosition = newPos;
    }

    //丝滑般的把位置挪过去，return void
    public void EaseFocusAt(Vector3 targetPos, float deltaHeight, Vector2 screenRatio, float duration)
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        Vector2 screenPos = Vector2.Scale(screenSize, screenRatio);
        Vector3 oldPos = GetEyesightPos(screenPos);

        Vector3 delta = targetPos - oldPos;
        delta.y = deltaHeight;
        Vector3 newPos = ClampCamPos(transform.localPosition, delta);
        // Same target as FocusAt, reached by the eased glide over duration.
        StartEaseOutMove(newPos, duration);
    }

    public void FocusAtCenter(Vector3 targetPos)
    {
        FocusAt(targetPos, 0, new Vector2(0.5f, 0.5f));
    }

    public void FocusAtSmoothMove(Vector3 targetPos, float deltaHeight, Vector2 screenRatio, float moveTime)
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        Vector2 screenPos = Vector2.Scale(screenSize, screenRatio);
        Vector3 oldPos = GetEyesightPos(screenPos);

        Vector3 delta = targetPos - oldPos;
        delta.y = deltaHeight;
        Vector3 newPos = ClampCamPos(transform.localPosition, delta);
        // Same computation as FocusAt, reached by the eased glide over moveTime.
        StartEaseOutMove(newPos, moveTime);
    }

    //让相机做一个抖动的效果。
    public void ShakeMainCamera(float duration, float range = 0.1f)
    {
        StartCoroutine(ShakeMe(duration, range));
    }

    IEnumerator ShakeMe(float duration, float range = 0.1f)
    {
        float runTime = 0;

        if (this.camera == null)
        {
            runTime = 9999f;
        }
        // tmpV is a copy of the position; the loop changes the copy and writes it back to the
        // transform.
        Vector3 tmpV = this.camera.transform.position;
        bool plus = true;
        //重复的次数
        while (duration > runTime)
        {
            // Each 0.02 s step moves x and y by +range and then by -range, so the camera
            // alternates between its start and the start plus range; about duration / 0.02 steps
            // run, e.g. 15 for 0.3 s, counted by the fixed step, not by real time.
            tmpV.x = tmpV.x + (plus ? range : -1f * range);
            tmpV.y = tmpV.y + (plus ? range : -1f * range);
            plus = !plus;
            this.camera.transform.position = tmpV;
            yield return new WaitForSeconds(0.02f);

            runTime = runTime + 0.02f;
        }
        // An odd number of steps leaves the last +range applied; take it back.
        if (!plus)
        {
            this.camera.transform.position -= new Vector3(range, range, 0);
        }
    }

    public void PlayCameraInitEffect()
    {
        // Stops every coroutine on this component, including a running glide or shake, before the
        // intro starts.
        this.StopAllCoroutines();
        StartCoroutine("_PlayCameraInitEffect");
    }

    IEnumerator _PlayCameraInitEffect()
    {
        this.transform.localPosition = new Vector3(10.83041f, 30.39194f, 5.431135f);
        // Waits while frames take longer than 0.1 s, then 0.2 s more, so the glide starts once
        // frame times settle.
        while (Time.deltaTime > 0.1)
        {
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.2f);
        // This target does not go through ClampCamPos.
        StartEaseOutMove(new Vector3(-2.2f, 58.5f, -12.6f), 1.5f);
    }

    public void FocusAtCenterSmoothMove(Vector3 targetPos, float moveTime)
    {
        FocusAtSmoothMove(targetPos, 0, new Vector2(0.5f, 0.5f), moveTime);
    }

}
