// Game server stand-in: the newbie guide's state, as the client keeps it on the server
// (NewbieGuideRpc): the step last finished and its data (a finish time once the guide is over).
// Call 1027 asks for it and call 1026 stores it; both are answered with push 1012, from which the
// client goes on with the next step (NewbieGuideCtrl.OnUpdateGuide) or, with the finish time,
// ends the guide.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    [Call(1027)]
    void PushGuide(List<object> args, int now)
    {
        Push(C_UPDATE_NEWBIE_GUIDE, new List<object> { new List<object> { player.GuideStep, player.GuideData } });
    }

    /// <summary>[step, data]: the step finished and its data.</summary>
    [Call(1026)]
    void StoreGuide(List<object> args, int now)
    {
        player.GuideStep = Convert.ToInt32(args[0]);
        player.GuideData = args[1] as Dictionary<string, object> ?? new Dictionary<string, object>();
        PushGuide(args, now);
    }
}
