// Game server stand-in: the star systems map, on which each player of the server has his place.
// TcpRpc message 9 is answered by push 10001 [1, x, y], the player's place, or [0] below player
// level 3 (the level StarSystem.IsCanOpen asks for); message 10 [left, bottom, right, top] by push
// 10003 [[left, bottom, right, top], [[uid, name, x, y]...]], the players whose places lie in that
// area. The map is 5000 x 5000; players settle around its middle in the order they came, five to a
// row, 20 apart, the rows 12 apart.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int MSG_UNIVERSE_INFO = 9, MSG_EXPLORE_UNIVERSE = 10;
    const int UniverseMiddle = 2500, PlacesInARow = 5, PlaceStep = 20, PlaceRowStep = 12, UniverseLevel = 3;

    /// <summary>A player's place on the map.</summary>
    int[] UniversePlace(Player p)
    {
        int i = server.accounts.AllPlayers().IndexOf(p);
        return new[] { UniverseMiddle + i % PlacesInARow * PlaceStep, UniverseMiddle + i / PlacesInARow * PlaceRowStep };
    }

    [Message(MSG_UNIVERSE_INFO)]
    void UniverseInfo(object data, int now)
    {
        if (GameData.Level(player.Exp) < UniverseLevel)
        {
            Push(10001, new List<object> { 0 });
            return;
        }
        int[] place = UniversePlace(player);
        Push(10001, new List<object> { 1, place[0], place[1] });
    }

    [Message(MSG_EXPLORE_UNIVERSE)]
    void ExploreUniverse(object data, int now)
    {
        List<object> area = (List<object>)data;
        int left = Convert.ToInt32(area[0]), bottom = Convert.ToInt32(area[1]), right = Convert.ToInt32(area[2]), top = Convert.ToInt32(area[3]);
        List<object> found = new List<object>();
        foreach (Player p in server.accounts.AllPlayers())
        {
            int[] place = UniversePlace(p);
            if (place[0] >= left && place[0] <= right && place[1] >= bottom && place[1] <= top)
                found.Add(new List<object> { p.Uid, p.Nickname, place[0], place[1] });
        }
        Push(10003, new List<object> { new List<object> { left, bottom, right, top }, found });
    }
}
