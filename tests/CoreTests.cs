/*
 * Tests the client's core modules one at a time, each on a fresh player with no server: timed and
 * repeating callbacks, the server clock and its new-day hook, UI lookup and creation under a path,
 * blank assets, alert dialogs, gesture dispatch, and user data with its resource checks. Each test
 * resets the player first, either directly or through Scene, and then adds only the modules it
 * needs as components on new objects. The player's frames stand in for time. The asserted counts
 * put one frame at about a thirtieth of a second, so 30 frames make a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoreTests
{
    /// <summary>A fresh scene with the asset module and the nodes of an absolute path.</summary>
    static Transform Scene(string path)
    {
        // Resets the player and adds the asset module. Each name of the path then becomes a child
        // of the one before, and the deepest node is returned. For example, "/UIRoot/Camera" makes
        // UIRoot with Camera under it and returns Camera. Trim drops the outer slashes, so no node
        // gets an empty name.
        Player.Reset();
        new GameObject("AssetManager").AddComponent<AssetManager>();
        Transform parent = null;
        foreach (string name in path.Trim('/').Split('/'))
        {
            Transform t = new GameObject(name).transform;
            t.parent = parent;
            parent = t;
        }
        return parent;
    }

    static string Label(string path)
    {
        return UIManager.GetUITransformForAnyRoot(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void TimedCallbacksRunOnceWhenDueWithTheirParameter()
    {
        Player.Reset();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        List<object> got = new List<object>();
        // The one-second callback falls due only after about 30 frames, while the two-frame one is
        // due after the first two.
        TimeManager.RunAfterTime(1f, p => got.Add(p), "after a second");
        TimeManager.RunAfterFrame(2, p => got.Add(p), "after two frames");

        Player.Frames(2);
        Assert.Equal(new object[] { "after two frames" }, got);
        Player.Frames(28);
        Assert.Single(got);
        Player.Frames(2);
        Assert.Equal(new object[] { "after two frames", "after a second" }, got);
        Player.Frames(60);
        Assert.Equal(2, got.Count);
    }

    [Fact]
    public void RemovedSchedulesStopRunning()
    {
        Player.Reset();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        int runs = 0, removedRuns = 0;
        // Declared before it is assigned so the lambda can capture the schedule's id and remove
        // its own schedule on its third run.
        int every = 0;
        every = TimeManager.RunTimeEvery(0.5f, p =>
        {
            runs++;
            if (runs == 3)
                TimeManager.RemoveSchedule(every);
        });
        // The one-shot is removed as soon as it is scheduled, so it must never run.
        TimeManager.RemoveSchedule(TimeManager.RunAfterTime(0.2f, p => removedRuns++));

        // Every half second is about 15 frames, so 20 frames give one run. The next 150 frames
        // would give about ten more runs if the removal at run three failed.
        Player.Frames(20);
        Assert.Equal(1, runs);
        Player.Frames(150);
        Assert.Equal(3, runs);
        Assert.Equal(0, removedRuns);
    }

    [Fact]
    public void ServerClockAdvancesWithTimeSinceItWasSet()
    {
        Player.Reset();
        // Sixty frames are two seconds, so the clock goes from 1000 to 1002. A new SetServerTime
        // replaces the base at once.
        TimeManager.SetServerTime(1000);
        Player.Frames(60);
        Assert.Equal(1002, TimeManager.GetServerTime());
        TimeManager.SetServerTime(5000);
        Assert.Equal(5000, TimeManager.GetServerTime());
    }

    [Fact]
    public void NewDayHookRunsWhenTheServerClockPassesMidnight()
    {
        Player.Reset();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        // one second before midnight of UTC+8, the server's zone
        TimeManager.SetServerTime(20000 * UtilTime.ONE_DAY_SECONDS - 8 * 3600 - 1);
        int days = 0;
        TimeManager.RunAtNewDay(p => days++);

        // Fifteen frames are half a second, which is still before midnight. By 45 frames the clock
        // has passed it once, and the later 90 frames must not count another day.
        Player.Frames(15);
        Assert.Equal(0, days);
        Player.Frames(30);
        Assert.Equal(1, days);
        Player.Frames(90);
        Assert.Equal(1, days);
    }

    [Fact]
    public void GetOrCreateUIInstantiatesOnceUnderThePathAndFindsInactiveNodes()
    {
        Transform panel = Scene(UIManager.PATH_STRETCH_PANEL);
        // Layer 5 on the panel lets the test check that a node deep inside the created dialog
        // takes the parent's layer.
        panel.gameObject.layer = 5;

        Transform dlg = UIManager.GetOrCreateUI(UIManager.PATH_STRETCH_PANEL, "Dlg", AlertDialog.PREFAB_ALERT_DIALOG);
        Assert.Same(panel, dlg.parent);
        Assert.Equal(5, dlg.Find("Main/Content/Msg").gameObject.layer);

        dlg.gameObject.SetActive(false);
        // Lookup by path still finds a node after its dialog is made inactive, and GetOrCreateUI
        // then returns the same instance instead of building another.
        Assert.Same(dlg.Find("Main/Content/Msg"), UIManager.GetUITransform(UIManager.PATH_STRETCH_PANEL + "/Dlg/Main/Content/Msg"));
        Assert.Same(dlg, UIManager.GetOrCreateUI(UIManager.PATH_STRETCH_PANEL, "Dlg", AlertDialog.PREFAB_ALERT_DIALOG));

        // destroyed this frame: the next lookup already builds a new one
        UIManager.DestoryUI(dlg);
        Assert.NotSame(dlg, UIManager.GetOrCreateUI(UIManager.PATH_STRETCH_PANEL, "Dlg", AlertDialog.PREFAB_ALERT_DIALOG));
        // A path whose root does not exist gives null, not an exception.
        Assert.Null(UIManager.GetUITransform("/NoSuchRoot/Camera"));
    }

    [Fact]
    public void AssetWithoutFileIsABlankOfItsKind()
    {
        Scene("/UIRoot");
        GameObject model = (GameObject)AssetManager.GetAsset("Role/n001.prefab");
        // The blank has a single component, and asking again returns the same cached object. An
        // audio path gives an AudioClip instead of a GameObject.
        Assert.Single(model.GetComponents<Component>());
        Assert.Same(model, AssetManager.GetAsset("Role/n001.prefab"));
        Assert.IsType<AudioClip>(AssetManager.GetAsset("Audio/click.mp3"));
    }

    [Fact]
    public void AlertDialogCallsBackWithTheButtonPressedAndCloses()
    {
        Scene(UIAlertDialog.PATH_ALERT_STRETCH_PANEL);
        bool? pressed = null;
        object gotArgs = null;
        // The callback gets which button was pressed and the args passed here. The second label
        // goes on the cancel button.
        AlertDialog.ShowDialog((ok, args) => { pressed = ok; gotArgs = args; }, "args", "Title", "Message",
            new string[] { "Yes", "No" }, AlertDialog.Style.Pay);
        Assert.Equal("Message", Label(UIAlertDialog.PATH_ALERTDIALOG_MSG));
        Assert.Equal("No", Label(UIAlertDialog.PATH_CANCEL_LABEL));

        // Cancel calls back with false and the given args, and closes the dialog, which leaves
        // ConfirmButton null.
        UICamera.Click(AlertDialog.CancelButton.gameObject);

        Assert.False(pressed);
        Assert.Equal("args", gotArgs);
        Assert.Null(AlertDialog.ConfirmButton);
    }

    [Fact]
    public void NoCloseDialogWithOneButtonStaysOpenAfterThePress()
    {
        Scene(UIAlertDialog.PATH_ALERT_STRETCH_PANEL);
        int presses = 0;
        // With a single label the cancel button is hidden. Pressing confirm calls back with true,
        // but the dialog stays up and its message can still be changed.
        AlertDialog.ShowDialogNoClose((ok, args) => { if (ok) presses++; }, null, "Maintenance", "Later",
            new string[] { "Quit" }, AlertDialog.Style.Welcome);
        Assert.False(AlertDialog.CancelButton.gameObject.activeSelf);

        UICamera.Click(AlertDialog.ConfirmButton.gameObject);
        Player.Frame();

        Assert.Equal(1, presses);
        Assert.NotNull(AlertDialog.ConfirmButton);
        AlertDialog.setMsg("Still later");
        Assert.Equal("Still later", Label(UIAlertDialog.PATH_ALERTDIALOG_MSG));
    }

    static void Touch(Vector2 pos, TouchPhase phase)
    {
        // One touch with id 0, and each phase gets its own frame so the finger manager sees them
        // in turn.
        Input.SetTouches(new Touch(0, pos, phase));
        Player.Frame();
    }

    [Fact]
    public void GesturesGoToTheLowestOrderFirstUntilOneTakesThem()
    {
        Player.Reset();
        new GameObject("FingerManager").AddComponent<FingerManager>();
        List<string> calls = new List<string>();
        List<Vector2> moves = new List<Vector2>();
        // Handlers run from the lowest order number up. One that returns true stops the gesture,
        // so the camera at 9000 sees a tap only when the army at 1000 is gone.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 9000, p => { calls.Add("camera"); return false; });
        // A tap's parameter list holds the position at index 1, while a drag's holds the step
        // since the last move at index 2. Going 0 to 30 to 40 therefore gives (30,0) and then
        // (10,0).
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000, p => { calls.Add("army at " + ((Vector2)((List<object>)p)[1]).x); return true; });
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 9000, p => { moves.Add((Vector2)((List<object>)p)[2]); return true; });
        try
        {
            Touch(new Vector2(100, 50), TouchPhase.Began);
            Touch(new Vector2(100, 50), TouchPhase.Ended);
            Assert.Equal(new[] { "army at 100" }, calls);

            // a finger that travels is a drag, not a tap
            Player.Frames(30);
            Touch(new Vector2(0, 0), TouchPhase.Began);
            Touch(new Vector2(30, 0), TouchPhase.Moved);
            Touch(new Vector2(40, 0), TouchPhase.Moved);
            Touch(new Vector2(40, 0), TouchPhase.Ended);
            Assert.Equal(new[] { new Vector2(30, 0), new Vector2(10, 0) }, moves);
            Assert.Single(calls);

            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
            Player.Frames(30);
            Touch(new Vector2(5, 5), TouchPhase.Began);
            Touch(new Vector2(5, 5), TouchPhase.Ended);
            Assert.Equal(new[] { "army at 100", "camera" }, calls);
        }
        finally
        {
            // Removes all three registrations even when an assertion above fails.
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 9000);
            FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 9000);
        }
    }

    [Fact]
    public void UserDataTakesTheServerValuesThenTheChanges()
    {
        Player.Reset();
        // sent while loading, before the module exists
        UserData.S2CUpdateUserData(new List<object> { new Dictionary<string, object> {
            { "gold", 120L }, { "cash", 300L }, { "mine", 50L }, { "dark", 7L }, { "nickname", "Ace" },
            { "building_amount", 12L } } });
        UserData data = new GameObject("UserData").AddComponent<UserData>();
        Assert.Equal(120, data.Gold);
        // The server's cash is the mineral and mine is the gas.
        Assert.Equal(300, data.GetMineral());
        Assert.Equal("Ace", data.Nickname);
        Assert.Equal(12, UserData.GetTotalBuildingAmount());

        // The change is added to what is held: mineral 300 - 100 = 200 and gold 120 + 30 = 150,
        // while gas and dark matter stay as they were.
        UserData.S2CBaseDataChange(new List<object> { new Dictionary<string, object> { { "cash", -100L }, { "gold", 30L } } });
        Assert.Equal(200, data.Mineral);
        Assert.Equal(150, data.Gold);
        Assert.Equal(50, data.GetGas());
        Assert.Equal(7, data.GetDarkMatter());
    }

    [Fact]
    public void ShortOfMineralOffersToPayTheRestInGold()
    {
        Scene(UIAlertDialog.PATH_ALERT_STRETCH_PANEL);
        UserData data = new GameObject("UserData").AddComponent<UserData>();
        UserData.S2CUpdateUserData(new List<object> { new Dictionary<string, object> { { "gold", 1000L }, { "cash", 200L } } });
        object offered = null;

        // Asks for 250 mineral with 200 held. The check fails and opens the dialog, and confirming
        // passes args whose first item is the gold price of the missing 50.
        Assert.False(data.IsSufficientResources(new List<int> { 250, 0, 0, 0 }, (ok, args) => offered = args, null));
        UICamera.Click(AlertDialog.ConfirmButton.gameObject);

        Assert.Equal(UtilMath.ConvertMineralToGold(50), ((ArrayList)offered)[0]);
        // Asks for exactly the 200 mineral held, so the check passes without any dialog or
        // callback.
        Assert.True(data.IsSufficientResources(new List<int> { 200, 0, 1000, 0 }, null, null));
    }
}
