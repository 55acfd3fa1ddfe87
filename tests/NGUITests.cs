using UnityEngine;

public class NGUITests
{
    /// <summary>Receives the message that UIShowEffect's tween sends when it ends.</summary>
    public class ShowReceiver : MonoBehaviour
    {
        public int shown;
        void OnShown() { shown++; }
    }

    [Fact]
    public void GridHelperPlacesAddedItemsInCellsAndTheGridClosesTheGapOfADeletedOne()
    {
        Player.Reset();
        GridHelper grid = new GameObject("Grid").AddComponent<GridHelper>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 80;
        // the one child AddItem expects under the grid; inactive, so the grid gives it no cell
        GameObject template = new GameObject("template");
        template.transform.parent = grid.transform;
        template.SetActive(false);

        GameObject a = new GameObject(), b = new GameObject(), c = new GameObject();
        Assert.True(grid.AddItem(a));
        Assert.True(grid.AddItem(b));
        Assert.True(grid.AddItem(c));
        Assert.Equal("2", c.name);
        Assert.Equal(new Vector3(0, -160, 0), c.transform.localPosition);

        Assert.True(grid.DelItemByName("1"));
        Assert.Equal(new Vector3(0, -80, 0), c.transform.localPosition); // moved up at once
        Assert.False(grid.DelItemByName("7"));
        Player.Frame(); // the grid lays out on Start; the deleted item goes at the frame's end
        grid.Reposition();

        Assert.Equal(Vector3.zero, a.transform.localPosition);
        Assert.Equal(new Vector3(0, -80, 0), c.transform.localPosition);
    }

    [Fact]
    public void GuideTweenerMovesAlongALegAndStartsTheNextWhenTheTweenFinishes()
    {
        Player.Reset();
        GuideTweener guide = new GameObject("Pointer").AddComponent<GuideTweener>();
        guide.Coordinate = new System.Collections.Generic.List<Vector2>
        {
            new Vector2(0, 0), new Vector2(300, 0), new Vector2(300, 100), new Vector2(0, 100),
        };

        guide.StartTween(); // leg 1: (300,0) to (300,100), 100 units at 100 per second
        Player.Frames(15);
        Assert.Equal(new Vector3(300, 50, 0), guide.transform.localPosition);

        Player.Frames(17); // the tween ends after 1 s; the next frame starts leg 2
        Assert.Equal(2, guide.Index);
        Assert.Equal(new Vector3(0, 100, 0), guide.Tp.to);
        Assert.InRange(guide.transform.localPosition.x, 280f, 300f);
    }

    [Fact]
    public void HintTextResizesItsLabelToTheMessageAndFadesOverItsLife()
    {
        Player.Reset();
        GameObject go = new GameObject("HintText");
        UILabel label = go.AddComponent<UILabel>();
        HintText hint = go.AddComponent<HintText>();

        // markup takes no room; 11 ASCII characters at font size 16 are 8 pixels each
        hint.SetText("[ff0000]Hello world[-]");
        Assert.Equal(88, label.width);
        Assert.Equal(16, label.height);

        Player.Frames(75); // 2.5 of its 5 seconds
        Assert.InRange(label.alpha, 0.49f, 0.51f);
    }

    static UILabel ChatLabel(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.AddComponent<Animation>();
        return go.AddComponent<UILabel>();
    }

    [Fact]
    public void MainInfoChatCutsAMessageToTheFirstLineThatFitsTheChatLabel()
    {
        Player.Reset();
        Transform parent = null;
        foreach (string name in "UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn".Split('/'))
        {
            Transform t = new GameObject(name).transform;
            t.parent = parent;
            parent = t;
        }
        ChatLabel(parent, "ChatAll"); // 100 pixels wide: 12 ASCII characters a line
        UILabel top = ChatLabel(parent, "ChatT");
        UILabel bottom = ChatLabel(parent, "ChatB");
        MainInfoChat chat = parent.gameObject.AddComponent<MainInfoChat>();

        chat.ShowChat("[ff0000]abcdefghijkl[-]mnop");
        // the first line ends in the colour close, so it loses that and one character
        Assert.Equal("[ff0000]abcdefghijk...", bottom.text);

        chat.ShowChat("你好");
        Assert.Equal("你好", bottom.text);
        Assert.Equal("[ff0000]abcdefghijk...", top.text);
    }

    [Fact]
    public void NGClickTargetUIAdvancesTheGuideAfterTheSetNumberOfTapsOnItsTarget()
    {
        Player.Reset();
        GameObject button = new GameObject("Button");
        GameObject next = new GameObject("Next");
        next.SetActive(false);
        GameObject step = new GameObject("Step");
        step.SetActive(false);
        NewbieGuide.NGClickTargetUI guide = step.AddComponent<NewbieGuide.NGClickTargetUI>();
        guide.TargetUI = button;
        guide.ClickTime = 2;
        guide.ActiveTarget = new[] { next };
        guide.UnActiveTarget = new[] { step };
        step.SetActive(true);

        UICamera.Click(button);
        Assert.False(next.activeSelf);
        UICamera.Click(button);
        Assert.True(next.activeSelf);
        Assert.False(step.activeSelf);
    }

    [Fact]
    public void UIShowEffectSlidesInOverItsDurationThenTellsTheReceiver()
    {
        Player.Reset();
        new GameObject("Audio").AddComponent<AudioManager>(); // the sound the slide plays
        GameObject arrow = new GameObject("Arrow");
        arrow.transform.localPosition = new Vector3(100, 0, 0);
        UIShowEffect effect = arrow.AddComponent<UIShowEffect>();
        effect.Hide = new Vector3(-200, 0, 0);
        ShowReceiver receiver = new GameObject("Receiver").AddComponent<ShowReceiver>();

        effect.Show(true, receiver.gameObject, "OnShown");
        Assert.Equal(new Vector3(-200, 0, 0), arrow.transform.localPosition);

        Player.Frames(15); // half of the 1 s duration: ease-in-out is half way at half time
        Assert.InRange(arrow.transform.localPosition.x, -51f, -49f);
        Assert.Equal(0, receiver.shown);

        Player.Frames(20);
        Assert.Equal(new Vector3(100, 0, 0), arrow.transform.localPosition);
        Assert.Equal(1, receiver.shown);
    }
}
