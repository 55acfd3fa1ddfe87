using UnityEngine;

public class HostTests
{
    [Fact]
    public void BootCreatesTheResidentModulesAndStartsTheVersionCheck()
    {
        Player.Reset();
        GameObject main = BootScene.Build();
        Player.Frames(2);

        foreach (string module in new[] { "Net", "AssetManager", "TimeManager", "UIManager", "AudioManager", "EffectManager",
                                          "Loading", "MoveArmy", "Resource Topup Effect", "Replay Manager", "DataManager", "TestFight" })
            Assert.NotNull(main.transform.Find(module));
        Assert.NotNull(main.transform.Find("CheckVersion").GetComponent<CheckVersion>());
        Assert.Same(main.GetComponent<Main>(), Main.Instance);
    }

    [Fact]
    public void CommandsClickTypeAndDumpTheScreen()
    {
        Player.Reset();
        GameObject root = new GameObject("Form");
        GameObject field = new GameObject("Name");
        field.transform.parent = root.transform;
        UIInput input = field.AddComponent<UIInput>();
        field.AddComponent<UILabel>();
        bool clicked = false;
        UIEventListener.Get(field).onClick = go => clicked = true;

        Program.Run("type /Form/Name hello there");
        Program.Run("click /Form/Name");
        Assert.Equal("hello there", input.value);
        Assert.True(clicked);
        Assert.Contains("/Form/Name  input=\"hello there\"", Program.Dump("/Form"));
        Assert.False(Program.Run("quit"));
    }
}
