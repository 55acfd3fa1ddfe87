/*
 * Builds the boot scene, steps two frames, and checks that the main object holds each resident
 * module as a named child, carries a CheckVersion component, and is the Main instance.
 */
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
}
