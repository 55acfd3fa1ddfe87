/*
 * Drives a dialog panel with left and right speaker sides. MyUI fetches or creates the DialogShow
 * panel under the top UI root the first time it is read. Awake stores this component as the static
 * instance and finds Left and Right, and OnEnable plays the show animation on the chosen side.
 * When showing, PlayAnim puts the dialog text into that side's Text label. It also sets up an
 * SCTypeWriter at 20 characters per second, removing its effect at the end and pointing at this
 * side, so a click after typing calls PlayAnim to hide.
 */
using UnityEngine;


public class SCTypeWriterShow : MonoBehaviour
{
    public const string DialogShowPrefab = "UI/Panels/DialogShow";
    public static Transform _ui;
    public static Transform MyUI
    {
        get
        {
            if (_ui == null)
            {
                _ui = UIManager.GetOrCreateUI("/TopUIRoot/Camera/Stretch/StretchPanel", "DialogShow",
                    DialogShowPrefab);
            }
            return _ui;
        }
    }

    private static SCTypeWriterShow instance;

    public DialogSide side = DialogSide.Left;
    
    /// <summary>
    /// Static and shared, so the most recent Awake decides which transforms they hold.
    /// </summary>
    public static Transform left, right;

    public GameObject[] ToActive;
    public string dialog = string.Empty;

    public UITexture NewTexture;

    void Awake()
    {
        instance=this;
        left = UtilUnity.FindChild(MyUI, "Left");
        right = UtilUnity.FindChild(MyUI, "Right");
    }

    void OnEnable()
    {
        switch (side)
        {
            case DialogSide.Left:
                PlayAnim(left, true);
                break;
            case DialogSide.Right:
                PlayAnim(right, true);
                break;
        }
    }
       
    /// <summary>
    /// Built as "Dialog" + "Show" or "Hide" + the side's name, such as "DialogShowLeft". The side's
    /// Animation must have a clip with that name.
    /// </summary>
    public static string Anim_Name = string.Empty;
    public static void PlayAnim(Transform tr, bool seq)
    {
        if (tr == null)
        {
            UtilLog.LogWarning("No Target ,but try to play anim");
            return;
        }
        if (seq)
        {
            Transform text = UtilUnity.FindChild(tr, "Text");
            // Reads the static instance, so Awake must have run first.
            text.GetComponent<UILabel>().text = instance.dialog;
            SCTypeWriter sc = text.gameObject.GetComponent<SCTypeWriter>();
            //如果原来没有此脚本则添加  
            if (sc == null)
            {
                sc = text.gameObject.AddComponent<SCTypeWriter>();
            }
            sc.DoneToActive = instance.ToActive;
            sc.charsPerSecond = 20;
            sc.delEffectAfterFinish = true;
            sc.DynamicTarget = tr.gameObject;
        }
        // When set, NewTexture replaces the Texture child's image on both show and hide.
        if (instance.NewTexture != null)
        {
            tr.Find("Texture").GetComponent<UITexture>().mainTexture = instance.NewTexture.mainTexture;
        }
        
        Anim_Name = "Dialog";
        Anim_Name += seq ? "Show" : "Hide";
        Anim_Name += tr.name;
        Animation anim = tr.GetComponent<Animation>();
        anim.Play(Anim_Name);
        
    }

    public static void Close()
    {
    }
}
