using System.Linq;
using Seldenor.Pathfinding;
using UnityEngine;

public class PathfindingTests
{
    [Fact]
    public void PathGoesAroundAWallAndEndsAtTheGoal()
    {
        Player.Reset();
        AstarPath astar = new GameObject("Astar").AddComponent<AstarPath>();
        // a wall at x = 5 from y = 0 to y = 9; the way round is over its top end
        astar.AddObstacle(new Seldenor.Pathfinding.Obstacle { X = 5, Y = 0, XSize = 1, YSize = 10 });
        Path found = null;
        astar.StartPath(new Int2(2, 2), new Int2(9, 2), 1, p => found = p);
        Player.Frames(3);

        Assert.NotNull(found);
        Assert.Equal(PathState.Complete, found.State);
        Assert.Equal(9, found.Nodes[0].X);
        Assert.Equal(2, found.Nodes[0].Y);
        Assert.DoesNotContain(found.Nodes, n => n.X == 5 && n.Y < 10);
        Assert.Contains(found.Nodes, n => n.Y >= 10);

        // a start further along the same row is a route of its own, not the one found before
        Path second = null;
        astar.StartPath(new Int2(3, 2), new Int2(9, 2), 1, p => second = p);
        Player.Frames(3);
        Assert.Equal(3, second.StartNode.X);
    }
}
