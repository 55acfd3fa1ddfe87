/*
 * Reveals a UILabel's text one character at a time. Start saves the label text, empties it, and
 * puts an effect prefab instance under the label. Each Update, once the next-character time has
 * passed, shows one more character, skips over color tags, and moves the effect to the average
 * caret point of the shown text. The typing sound plays at most once every 2 s. When all text is
 * shown, it may remove the effect and sets a click handler that hides the dialog through
 * SCTypeWriterShow.PlayAnim and activates DoneToActive.
 */
using UnityEngine;

public class SCTypeWriter : MonoBehaviour
{
    public const string EFFECT_PREFAB_PATH = "Effect/TypeWriterTwinkle.prefab";
    public const string EFFECT_NAME = "Effect";

    public bool delEffectAfterFinish;
    public GameObject[] DoneToActive;
    public GameObject DynamicTarget;

    UILabel mLabel;
    string mText;
    int mIndex;
    float mNextCharTime;
    Transform mEffect;
    public int charsPerSecond = 1;
    public Color effectColor = Color.green;

    private float lastPlayAudioTime = -1;


    void Start()
    {
        mLabel = GetComponent<UILabel>();
        mText = mLabel.text;
        mIndex = 0;
        mNextCharTime = 0;
        mLabel.text = string.Empty;

        GameObject AssetEffect = (GameObject)AssetManager.GetAsset(EFFECT_PREFAB_PATH);
        GameObject instEffect = (GameObject)Instantiate(AssetEffect);
        mEffect = instEffect.transform;
        // The prefab's local scale is saved before reparenting and applied again, because
        // reparenting adjusts it to keep world scale.
        Vector3 scale = mEffect.localScale;
        mEffect.parent = transform;
        mEffect.localScale = scale;

        mEffect.gameObject.layer = this.gameObject.layer;

        mEffect.localPosition = new Vector3(mLabel.drawingDimensions.z, 0, 0);
    }

    void Update()
    {
        // Uses realtimeSinceStartup, so Time.timeScale does not slow the typing.
        if (mNextCharTime > Time.realtimeSinceStartup)
        {
            return;
        }
        if (mIndex >= mText.Length)
        {
            if (delEffectAfterFinish && mEffect != null)
            {
                Destroy(mEffect.gameObject);
            }
            UIEventListener.Get(this.gameObject).onClick = delegate(GameObject go)
            {
                // The handler first removes the listener component it is attached through.
                Destroy(go.GetComponent<UIEventListener>());
                if (DynamicTarget != null)
                {
                    SCTypeWriterShow.PlayAnim(DynamicTarget.transform,false);
                }
                for (int i = 0; i < DoneToActive.Length; i++)
                {
                    DoneToActive[i].SetActive(true);
                }
            };
            return;
        }
        // An 8-character tag such as "[ff0000]": the index jumps to its ']' and returns without
        // resetting the timer. The next frame's mIndex++ then shows the whole tag in one step,
        // with no visible character.
        if (mText[mIndex] == '[' && mIndex + 7 < mText.Length && mText[mIndex + 7] == ']')
        {
            mIndex += 7;
            return;
        }
        // The closing "[-]" tag is skipped the same way, landing on its ']'.
        if (mText[mIndex] == '[' && mIndex + 2 < mText.Length && mText[mIndex + 1] == '-' && mText[mIndex + 2] == ']')
        {
            mIndex += 2;
            return;
        }
        mIndex++;
        mLabel.text = mText.Substring(0, mIndex);
        // Example: 20 characters per second gives 0.05 s between characters.
        mNextCharTime = Time.realtimeSinceStartup + 1.0f / charsPerSecond;

        BetterList<Vector3> controlPoints = new BetterList<Vector3>();
        // Fills controlPoints with caret vertices for the shown text; their average places the
        // effect, and with none it goes to the origin.
        NGUIText.PrintCaretAndSelection(mLabel.text, 0, mLabel.text.Length, controlPoints, null);
        Vector3 centerPos;
        if (controlPoints.size > 0)
        {
            Vector3 avgPos = Vector3.zero;
            foreach (Vector3 pos in controlPoints)
            {
                avgPos += pos;
            }
            avgPos /= controlPoints.size;
            centerPos = avgPos;
        }
        else
        {
            centerPos = Vector3.zero;
        }
        mEffect.localPosition = centerPos;

        // Throttles the typing sound to once every 2 seconds.
        if (Time.realtimeSinceStartup - lastPlayAudioTime >= 2f)
        {
            lastPlayAudioTime = Time.realtimeSinceStartup;
            AudioManager.PlayTypeWriter();
        }
    }

    bool HaveFinished()
    {
        return mIndex >= mText.Length;
    }

    /// <summary>
    /// Setting the index to the end makes the next Update take the finished branch.
    /// </summary>
    void ShowAll()
    {
        mLabel.text = mText;
        mIndex = mText.Length;
    }
}
