// The engine stand-in's rules (life cycle, coroutines, Invoke, Destroy, Instantiate, paths) seen
// through the game's own scripts.
using System.Collections.Generic;
using UnityEngine;

public class EngineTests
{
    public EngineTests() { Player.Reset(); }

    [Fact]
    public void WaitForSecondsEndsOnTheFrameItsTimeIsReached()
    {
        var destroyer = new GameObject("Destroyer").AddComponent<AttackCircleDestoryer>();
        var a = new GameObject("A");
        var b = new GameObject("B");
        destroyer.PlayEffect(new List<GameObject> { a, b }, 1f);

        // 1 s at 30 fps is frame 30; the batch then waits 0.02 s more, one frame.
        Player.Frames(31);
        Assert.True(a != null && b != null);
        Player.Frame();
        Assert.True(a == null && b == null);
    }

    [Fact]
    public void OnDestroyRunsWhenTheObjectGoesAtTheEndOfTheFrame()
    {
        var holder = new GameObject("Destroyer");
        var target = new GameObject("Target");
        holder.AddComponent<AttackCircleDestoryer>().PlayEffect(target, 5f);

        Object.Destroy(holder);
        Assert.True(holder != null);
        Player.Frame();
        Assert.True(holder == null);
        // OnDestroy destroyed the pending target in turn; it goes at the end of the next frame.
        Player.Frame();
        Assert.True(target == null);
    }

    [Fact]
    public void StartRunsBeforeTheFirstUpdate()
    {
        var go = new GameObject("Sheet");
        Renderer r = go.AddComponent<MeshRenderer>();
        SpriteAnimation anim = go.AddComponent<SpriteAnimation>();
        anim.x = 5;
        anim.y = 2;

        // Update steps the material that Start picks: run the other way round, it would throw
        // (and the engine would log the exception).
        var log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        System.Console.SetOut(log);
        try { Player.Frames(3); }
        finally { System.Console.SetOut(stdout); }

        Assert.Equal(new Vector2(0.2f, 0.5f), r.material.mainTextureScale);
        Assert.Equal("", log.ToString());
    }

    [Fact]
    public void InvokeCallsTheMethodWhenItsDelayIsOver()
    {
        var go = new GameObject("Model");
        Animator animator = go.AddComponent<Animator>();
        RandomAnimator ctrl = go.AddComponent<RandomAnimator>();
        ctrl.animaName = "Idle";
        ctrl.animLength = 0.5f;

        Player.Frames(30);
        Assert.Null(animator.currentStateName);
        Player.Frame();
        Assert.Equal("Idle", animator.currentStateName);
        Player.Frames(15);
        Assert.Equal("Stop", animator.currentStateName);
    }

    [Fact]
    public void ScriptOnAUiLayerSchedulesNothing()
    {
        var go = new GameObject("Model") { layer = LayerMask.NameToLayer("UI") };
        Animator animator = go.AddComponent<Animator>();
        RandomAnimator ctrl = go.AddComponent<RandomAnimator>();

        Player.Frame();

        Assert.False(animator.enabled);
        Assert.False(ctrl.IsInvoking());
    }

    [Fact]
    public void InstantiateRepointsReferencesIntoTheCopy()
    {
        var template = new GameObject("Marker");
        var anchor = new GameObject("Anchor");
        anchor.transform.parent = template.transform;
        var outside = new GameObject("Outside");
        SyncPosition sync = template.AddComponent<SyncPosition>();
        sync.Target = anchor;
        template.SetActive(false);

        var copy = (GameObject)Object.Instantiate(template);
        copy.SetActive(true);
        Transform copyAnchor = copy.transform.Find("Anchor");
        copyAnchor.localPosition = new Vector3(3f, 4f, 0f);
        Player.Frame();

        Assert.Equal("Marker(Clone)", copy.name);
        Assert.Same(copyAnchor.gameObject, copy.GetComponent<SyncPosition>().Target);
        Assert.Equal(new Vector3(3f, 4f, 0f), copy.transform.localPosition);
        Assert.Equal(Vector3.zero, template.transform.localPosition);

        // A reference that leads out of the tree still names the same object.
        sync.Target = outside;
        var second = (GameObject)Object.Instantiate(template);
        Assert.Same(outside, second.GetComponent<SyncPosition>().Target);
    }

    [Fact]
    public void CopyWakesWithItsOwnCopiedReferences()
    {
        var template = new GameObject("Button");
        template.SetActive(false);
        var bg = new GameObject("Bg");
        bg.transform.parent = template.transform;
        UISprite sprite = bg.AddComponent<UISprite>();
        sprite.spriteName = "btn_up";
        ButtonChangeSprite change = template.AddComponent<ButtonChangeSprite>();
        change.Sprite = sprite;
        change.OnPressSprite = "btn_down";

        var copy = (GameObject)Object.Instantiate(template);
        copy.SetActive(true);
        UISprite copySprite = copy.transform.Find("Bg").GetComponent<UISprite>();
        copy.SendMessage("OnPress", true);
        Assert.Equal("btn_down", copySprite.spriteName);
        copy.SendMessage("OnPress", false);
        Assert.Equal("btn_up", copySprite.spriteName);
        Assert.Equal("btn_up", sprite.spriteName);
    }

    [Fact]
    public void ScriptThatDestroysItselfInAwakeIsGoneAfterTheFrame()
    {
        var go = new GameObject("Button");
        go.AddComponent<ButtonChangeSprite>();

        Player.Frame();

        Assert.Null(go.GetComponent<ButtonChangeSprite>());
    }

    [Fact]
    public void StopCoroutineByNameCancelsThePendingHide()
    {
        GameObject go = NameEffectPanel();
        BuildingButtonNameEffect effect = go.GetComponent<BuildingButtonNameEffect>();

        effect.PlayEffect(false);
        Player.Frames(3);
        effect.PlayEffect(true);
        Player.Frames(30);
        Assert.True(go.activeSelf);

        // Left alone, the hide deactivates the panel once its 0.25 s (7.5 frames) are over: on the ninth frame.
        effect.PlayEffect(false);
        Player.Frames(8);
        Assert.True(go.activeSelf);
        Player.Frame();
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void DeactivatingAnObjectStopsItsCoroutines()
    {
        GameObject go = NameEffectPanel();
        BuildingButtonNameEffect effect = go.GetComponent<BuildingButtonNameEffect>();

        effect.PlayEffect(false);
        go.SetActive(false);
        go.SetActive(true);
        Player.Frames(30);

        Assert.True(go.activeSelf);
    }

    [Fact]
    public void PathLookupFindsTheNestedWidgets()
    {
        var go = new GameObject("Barracks");
        var main = new GameObject("Main");
        main.transform.parent = go.transform;
        BoxCollider box = main.AddComponent<BoxCollider>();
        var icon = new GameObject("Sprite");
        icon.transform.parent = main.transform;
        UISprite sprite = icon.AddComponent<UISprite>();
        BuildingButton button = go.AddComponent<BuildingButton>();

        button.SetActive(false);

        Assert.Equal(button.DisableColor, sprite.color);
        Assert.False(box.enabled);
        Assert.Same(icon, GameObject.Find("/Barracks/Main/Sprite"));
        Assert.Null(GameObject.Find("/Main/Sprite"));
    }

    private static GameObject NameEffectPanel()
    {
        var go = new GameObject("NamePanel");
        go.AddComponent<UIPanel>();
        Animation anim = go.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { length = 0.25f }, "uipanelshowin05");
        anim.AddClip(new AnimationClip { length = 0.25f }, "uipanelhidein05");
        new GameObject("Name").transform.parent = go.transform;
        new GameObject("bg").transform.parent = go.transform;
        go.AddComponent<BuildingButtonNameEffect>();
        return go;
    }
}
