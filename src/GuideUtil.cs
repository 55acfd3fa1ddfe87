/*
 * Shows and hides beginner-guide indicators: a world-space arrow over buildings, a frame or arrow
 * over UI elements, a particle trail that runs around a UI element's collider, and a hand object.
 * The shared indicators are created on first use and kept in static fields. Each time one is shown
 * it is moved under the target element, given that element's layer and positioned, and showing one
 * kind often hides the 3D or 2D one. The SelfManage methods create a new indicator on each call,
 * and the caller must destroy it. Clear and the Hide methods switch the shared indicators off and
 * move the 2D ones back under StretchPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideUtil
{
    /// <summary>
    /// Shared frame indicator used by PutGuideOnUiLegacy; its Bg sprite is cached in sprite2d and
    /// resized to each target's collider.
    /// </summary>
    public static Transform guide2D;
    /// <summary>
    /// Shared arrow indicator placed with offsets that GuideUiTransformInfo stores for the target's
    /// full path.
    /// </summary>
    public static Transform guide2DArrow;
    /// <summary>
    /// Shared world-space indicator under 3dUiPanel, used by both PutGuideOnBuilding and
    /// PutHandGuideAtPos(Vector3).
    /// </summary>
    private static Transform guide3D = null;
    private static Transform handGuide;
    private static Animation guideHandAnimation;
    private static UISprite sprite2d;
    private static Transform uiPanel3d;
    private static Transform guide2DParticle;
    private static ParticleSystem ps0;
    private static ParticleSystem ps1;
    private static GuideTweener gt0;
    private static GuideTweener gt1;
    /// <summary>
    /// Counter appended to self-managed indicator names; both SelfManage methods increment it, so
    /// calls give Arrow_0, then Frame_1, and numbers never repeat across the two.
    /// </summary>
    private static int frameCount;

    /// <summary>
    /// pos is a local position under 3dUiPanel; the same value is passed to the camera to centre
    /// the view.
    /// </summary>
    public static void PutGuideOnBuilding(Vector3 pos, bool isMoving = false)
    {
        if (!guide3D)
        {
            Init3DGuide();
        }
        if (guide2D)
        {
            guide2D.gameObject.SetActive(false);
        }
        guide3D.gameObject.SetActive(true);

        guide3D.localPosition = pos;

        // isMoving picks which of the two prefab children is visible, so exactly one shows.
        guide3D.Find("UI_huangjiantou").gameObject.SetActive(!isMoving);
        guide3D.Find("GuideMoveBuilding").gameObject.SetActive(isMoving);

        MainCamera.Instance.FocusAtCenter(pos);
    }

    /// <summary>
    /// 设置3D新手箭头指引。
    /// </summary>
    /// <returns>指引箭头的GameObject引用。当不需要箭头继续指引的时候，调用者需要自行调用GameObject.Destroy删除。</returns>
    public static GameObject PutGuideOnBuildingSelfManage(Vector3 pos)
    {
        // Looked up lazily and shared with Init3DGuide, so whichever runs first fills it.
        if (uiPanel3d == null)
        {
            GameObject root = GameObject.Find("3dUiRoot");
            uiPanel3d = root.transform.Find("3dUiPanel");
        }

        GameObject guideObj = (GameObject)AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab");
        GameObject go = Object.Instantiate(guideObj) as GameObject;
        // Object.Destroy is deferred to the end of the frame, so these components are still
        // attached when the method returns.
        Object.Destroy(go.GetComponent<UIPanel>());
        Object.Destroy(go.GetComponent<Rigidbody>());
        go.transform.parent = uiPanel3d;
        go.transform.localPosition = pos;

        return go;        
    }

    public static void PutGuideOnUi(Transform uiElement)
    {
        if (uiElement == null)
        {
            return;
        }

        // The full hierarchy path is the lookup key; elements with no stored transform info fall
        // back to the collider-sized frame.
        var uiPath = uiElement.GetFullPath();
        if (!GuideUiTransformInfo.IsValid(uiPath))
        {
            PutGuideOnUiLegacy(uiElement);
            return;
        }

        //箭头指引
        if (!guide2DArrow)
        {
            Init2DGuideArrow();
        }
        if (guide3D)
        {
            guide3D.gameObject.SetActive(false);
        }        

        // Parenting makes the arrow follow the element, and copying the layer lets the camera that
        // draws the element also draw the arrow.
        guide2DArrow.parent = uiElement.transform;
        UtilUnity.SetLayerRecursive(guide2DArrow, uiElement.transform.gameObject.layer);

        // These values are local to uiElement because the arrow is now its child.
        var pos = GuideUiTransformInfo.GetPos(uiPath);
        var scale = GuideUiTransformInfo.GetScale(uiPath);
        var rot = GuideUiTransformInfo.GetRot(uiPath);

        guide2DArrow.localPosition = pos;
        guide2DArrow.localScale = scale;
        guide2DArrow.localRotation = Quaternion.Euler(rot);

        guide2DArrow.gameObject.SetActive(true);
    }

    private static void Init2DGuideArrow()
    {
        var path = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicatorArrow";
        var name = UtilString.GetChildName(path);
        guide2DArrow = UIManager.GetOrCreateUI(UtilString.GetParentPath(path), name, string.Format("UI/Guide/{0}", "UI_huangjiantou"));
        guide2DArrow.gameObject.SetActive(false);
    }

    public static void PutGuideOnUiLegacy(Transform uiElement)
    {
        if (!guide2D)
        {
            Init2DGuide();
        }
        if (guide3D)
        {
            guide3D.gameObject.SetActive(false);
        }

        // Unlike the arrow path, position and size come from the element's BoxCollider rather than
        // stored offsets.
        guide2D.parent = uiElement.transform;
        guide2D.localScale = Vector3.one;
        UtilUnity.SetLayerRecursive(guide2D, uiElement.transform.gameObject.layer);
        BoxCollider uiCollider = uiElement.GetComponent<BoxCollider>();
        // Without a collider there is nothing to size the frame from, so the running mission guide
        // is stopped and the frame is left reparented but not activated here.
        if (uiCollider == null)
        {
            if (BaseMissionGuide.Instance != null)
            {
                BaseMissionGuide.Instance.Stop();
            }
            return;
        }
        guide2D.localPosition = uiCollider.center;
        // Convert.ToInt32 rounds a float to the nearest integer, with halves going to even, so a
        // width of 120.5 becomes 120 and 121.5 becomes 122.
        sprite2d.width = System.Convert.ToInt32(uiCollider.size.x);
        sprite2d.height = System.Convert.ToInt32(uiCollider.size.y);
        guide2D.gameObject.SetActive(true);

        // Turning the object off and on again makes Unity call OnDisable and OnEnable on its
        // components, even if the frame was already showing.
        guide2D.gameObject.SetActive(false);
        guide2D.gameObject.SetActive(true);
    }

    /// <summary>
    /// 在选定的Ui节点上显示新手指引。
    /// </summary>
    /// <returns>指引箭头的Transform引用。当不需要箭头继续指引的时候，调用者需要自行调用GameObject.Destroy删除。</returns>
    public static Transform PutGuideOnUiSelfManage(Transform uiElement)
    {        
        var uiPath = uiElement.GetFullPath();
        Debug.LogWarning(uiPath);
        if (!GuideUiTransformInfo.IsValid(uiPath))
        {
            return PutGuideOnUiSelfManageLegacy(uiElement);            
        }
        // A new name per call means earlier arrows, which their callers own, are not picked up
        // again under the same path.
        var newPath = "/UIRoot/Camera/Stretch/StretchPanel/" + string.Format("Arrow_{0}", frameCount++);
        var name = UtilString.GetChildName(newPath);
        Transform go = UIManager.GetOrCreateUI(UtilString.GetParentPath(newPath), name, string.Format("UI/Guide/{0}", "UI_huangjiantou"));
        go.parent = uiElement.transform;
        UtilUnity.SetLayerRecursive(go, uiElement.transform.gameObject.layer);
        

        var pos = GuideUiTransformInfo.GetPos(uiPath);
        var scale = GuideUiTransformInfo.GetScale(uiPath);
        var rot = GuideUiTransformInfo.GetRot(uiPath);
        
        go.localPosition = pos;
        go.localScale = scale;
        go.localRotation = Quaternion.Euler(rot);
        return go;


    }

    public static Transform PutGuideOnUiSelfManageLegacy(Transform uiElement)
    {
        
        // Returns null before creating anything, so callers must check for null.
        BoxCollider uiCollider = uiElement.GetComponent<BoxCollider>();
        if (uiCollider == null)
        {            
            return null;
        }

        // Same naming scheme as the arrow variant, but with a Frame_ prefix and the GuideIndicator
        // prefab.
        var newPath = "/UIRoot/Camera/Stretch/StretchPanel/" + string.Format("Frame_{0}", frameCount++);
        var name = UtilString.GetChildName(newPath);        
        Transform go = UIManager.GetOrCreateUI(UtilString.GetParentPath(newPath), name, string.Format("UI/Guide/{0}", "GuideIndicator"));
        go.parent = uiElement.transform;
        go.localScale = Vector3.one;
        UtilUnity.SetLayerRecursive(go, uiElement.transform.gameObject.layer);
        // The frame's Bg sprite is resized to the collider size in the same way as the shared
        // frame in PutGuideOnUiLegacy.
        UISprite uispriteOfGO = go.Find("Bg").GetComponent<UISprite>();
        go.localPosition = uiCollider.center;
        uispriteOfGO.width = System.Convert.ToInt32(uiCollider.size.x);
        uispriteOfGO.height = System.Convert.ToInt32(uiCollider.size.y);
        return go;
    }

    public static void PutGuideOnUiParticle(Transform uiElement)
    {
        if (!guide2DParticle)
        {
            Init2DGuideParticle();
        }
        if (guide3D)
        {
            guide3D.gameObject.SetActive(false);
        }
        // Emission stays off from here until Set2DActive runs 0.3 s later, while the tweens start
        // at once.
        ps0.Stop();
        ps1.Stop();
        ps0.enableEmission = false;
        ps1.enableEmission = false;

        guide2DParticle.parent = uiElement.transform;
        guide2DParticle.localPosition = Vector3.zero;
        guide2DParticle.localScale = Vector3.one;
        UtilUnity.SetLayerRecursive(guide2DParticle, uiElement.transform.gameObject.layer);
        BoxCollider uiCollider = uiElement.GetComponent<BoxCollider>();
        if (uiCollider == null)
        {
            // Returning here leaves emission off and schedules no Set2DActive, so no trail
            // appears.
            return;
        }

        float width = uiCollider.size.x;
        float height = uiCollider.size.y;
        float centerX = uiCollider.center.x;
        float centerY = uiCollider.center.y;

        // Corners of the collider rectangle in the element's local space; a center of (10,20) and
        // a size of (100,40) give (-40,0), (-40,40), (60,40) and (60,0).
        Vector2 leftBottomPos = new Vector2(centerX - width / 2, centerY - height / 2);
        Vector2 leftTopPos = new Vector2(centerX - width / 2, centerY + height / 2);
        Vector2 rightTopPos = new Vector2(centerX + width / 2, centerY + height / 2);
        Vector2 rightBottomPos = new Vector2(centerX + width / 2, centerY - height / 2);

        List<Vector2> corrd = new List<Vector2>();
        corrd.Add(leftBottomPos);
        corrd.Add(leftTopPos);
        corrd.Add(rightTopPos);
        corrd.Add(rightBottomPos);

        // Both tweeners share one corner list: gt0 starts at entry 0 (left-bottom) and gt1 at
        // entry 2 (right-top), the diagonally opposite corner.
        gt0 = guide2DParticle.Find("UI_trail 0").GetComponent<GuideTweener>();
        gt0.Coordinate = corrd;
        gt0.Index = 0;
        gt1 = guide2DParticle.Find("UI_trail 1").GetComponent<GuideTweener>();
        gt1.Coordinate = corrd;
        gt1.Index = 2;

        gt0.StartTween();
        gt1.StartTween();
        // Delays the activation and emission so they come after the tweens have started.
        TimeManager.RunAfterTime(0.3f, Set2DActive, null);
    }

    private static void Set2DActive(object param)
    {
        guide2DParticle.gameObject.SetActive(true);        
        ps0.enableEmission = true;
        ps1.enableEmission = true;        
        ps0.Play();
        ps1.Play();
    }

    /// <summary>
    /// Uses the same UI path as Init2DGuideParticle, but returns the indicator to the caller
    /// instead of storing it.
    /// </summary>
    public static Transform PutGuideParticleOnUi(Transform uiElement)
    {
        var path = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicatorParticle";
        var name = UtilString.GetChildName(path);
        Transform go = UIManager.GetOrCreateUI(UtilString.GetParentPath(path), name, string.Format("UI/Guide/{0}", name));
        go.parent = uiElement.transform;
        go.localPosition = Vector3.zero;
        UtilUnity.SetLayerRecursive(go, uiElement.transform.gameObject.layer);

        BoxCollider uiCollider = uiElement.GetComponent<BoxCollider>();
        if (uiCollider == null)
        {
            // By this point the indicator has already been moved under uiElement and given its
            // layer.
            return null;
        }

        float width = uiCollider.size.x;
        float height = uiCollider.size.y;
        float centerX = uiCollider.center.x;
        float centerY = uiCollider.center.y;

        Vector2 leftBottomPos = new Vector2(centerX - width / 2, centerY - height / 2);
        Vector2 leftTopPos = new Vector2(centerX - width / 2, centerY + height / 2);
        Vector2 rightTopPos = new Vector2(centerX + width / 2, centerY + height / 2);
        Vector2 rightBottomPos = new Vector2(centerX + width / 2, centerY - height / 2);

        List<Vector2> corrd = new List<Vector2>();
        corrd.Add(leftBottomPos);
        corrd.Add(leftTopPos);
        corrd.Add(rightTopPos);
        corrd.Add(rightBottomPos);

        // These locals shadow the static gt0 and gt1, so the shared particle guide's tweeners are
        // left untouched.
        GuideTweener gt0;
        GuideTweener gt1;
        gt0 = go.Find("UI_trail 0").GetComponent<GuideTweener>();
        gt0.Coordinate = corrd;
        gt0.Index = 0;
        gt1 = go.Find("UI_trail 1").GetComponent<GuideTweener>();
        gt1.Coordinate = corrd;
        gt1.Index = 2;

        gt0.StartTween();
        gt1.StartTween();
        go.gameObject.SetActive(true);
        return go;
    }

    public static void PutHandGuideAtPos(Vector3 pos,string anim)
    {        
        // Creates the hand object on first call, then only activates it.
        if (!handGuide)
        {
            InitHandGuide();
        }

        handGuide.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same as PutGuideOnBuilding with isMoving false, except that the camera is not moved.
    /// </summary>
    public static void PutHandGuideAtPos(Vector3 pos)
    {
        if (!guide3D)
        {
            Init3DGuide();
        }
        if (guide2D)
        {
            guide2D.gameObject.SetActive(false);
        }
        guide3D.gameObject.SetActive(true);

        guide3D.localPosition = pos;
        guide3D.Find("UI_huangjiantou").gameObject.SetActive(true);
        guide3D.Find("GuideMoveBuilding").gameObject.SetActive(false);
    }

    private static void InitHandGuide()
    {
        // Created under /UIRoot and hidden until a caller shows it.
        handGuide = UIManager.InstantiateToParent("UI/Guide/GuideSoldierDeploy", "/UIRoot", "GuideSoldierDeploy");
        guideHandAnimation = handGuide.GetComponentInChildren<Animation>();
        handGuide.gameObject.SetActive(false);
    }
    private static void Init3DGuide()
    {
        // Also sets uiPanel3d, so PutGuideOnBuildingSelfManage reuses it.
        GameObject root = GameObject.Find("3dUiRoot");
        uiPanel3d = root.transform.Find("3dUiPanel");

        GameObject guide = (GameObject)AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab");
        GameObject go = Object.Instantiate(guide) as GameObject;
        Object.Destroy(go.GetComponent<UIPanel>());
        Object.Destroy(go.GetComponent<Rigidbody>());
        guide3D = go.transform;
        guide3D.parent = uiPanel3d;
        guide3D.gameObject.SetActive(false);
    }

    private static void Init2DGuide()
    {
        var path = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicator";
        var name = UtilString.GetChildName(path);
        guide2D = UIManager.GetOrCreateUI(UtilString.GetParentPath(path), name, string.Format("UI/Guide/{0}", name));
        sprite2d = guide2D.Find("Bg").GetComponent<UISprite>();
        // Gives the frame's panel a depth of 250 to fix its draw order among the other panels.
        guide2D.GetComponent<UIPanel>().depth = 250;
        guide2D.gameObject.SetActive(false);
    }

    private static void Init2DGuideParticle()
    {
        var path = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicatorParticle";
        var name = UtilString.GetChildName(path);
        guide2DParticle = UIManager.GetOrCreateUI(UtilString.GetParentPath(path), name, string.Format("UI/Guide/{0}", name));        
        gt0 = guide2DParticle.Find("UI_trail 0").GetComponent<GuideTweener>();
        gt1 = guide2DParticle.Find("UI_trail 1").GetComponent<GuideTweener>();
        ps0 = guide2DParticle.Find("UI_trail 0").GetComponent<ParticleSystem>();
        ps1 = guide2DParticle.Find("UI_trail 1").GetComponent<ParticleSystem>();
        // Only stops the particles; the object's active state is left as the prefab set it.
        Hide2DParticle();
    }

    public static void Clear()
    {
        // Hides every shared indicator; the hand and 3D steps both hide guide3D, which does no
        // harm.
        Hide2D();
        Hide2DParticle();
        Hide3D();
        HideHand();
    }

    public static void Hide2D()
    {
        if (guide2D)
        {
            guide2D.gameObject.SetActive(false);
            // Moving the indicator back under StretchPanel keeps it from being destroyed along
            // with the element it was attached to, which would leave the static reference dead.
            guide2D.transform.parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel");
        }

        if (guide2DArrow)
        {
            guide2DArrow.gameObject.SetActive(false);
            guide2DArrow.transform.parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel");            
        }
    }

    public static void Hide2DParticle()
    {
        // All three are set together in Init2DGuideParticle, so before the first particle guide
        // this does nothing.
        if (guide2DParticle && ps0 && ps1)
        {
            ps0.Stop();
            ps1.Stop();
            ps0.enableEmission = false;
            ps1.enableEmission = false;            
        }
    }

    public static void Hide3D()
    {
        if (guide3D)
        {
            guide3D.gameObject.SetActive(false);
        }
    }

    public static void HideHand()
    {
        if (handGuide)
        {
            handGuide.gameObject.SetActive(false);
        }
        // The 3D indicator is hidden too because PutHandGuideAtPos(Vector3) shows its hand arrow
        // through guide3D.
        Hide3D();
    }

    /// <summary>
    /// Walks up the parents recursively and returns the Camera on the first parent named "Camera",
    /// or null once a root is reached without one.
    /// </summary>
    private static Camera SearchContainerCemera(Transform uiElement)
    {
        if (uiElement.parent == null)
        {
            return null;
        }
        if (uiElement.parent.name == "Camera")
        {            
            return uiElement.parent.GetComponent<Camera>();
        }
        return SearchContainerCemera(uiElement.parent);
    }
}
