/*
 * Carries one path request: the constructor copies the neighbour table, graph and heuristic
 * settings from AstarPath.Instance, and Calculate runs the search when AstarPath's queue reaches
 * it. Calculate snaps both ends to cells that fit the unit's Weight, returns a pooled path with
 * the same PathId if there is one, and otherwise runs A* with a BinaryHeap open list and a
 * dictionary closed list over eight neighbours. A found route is written to Nodes from the end
 * backward, the path is stored in PathPool, and Callback is invoked on every return, errors
 * included.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Seldenor.Pathfinding
{
    public class Path
    {
        /// <summary>
        /// Unit weight; only cells whose Weight is at least this value are walkable, and it forms
        /// part of PathId.
        /// </summary>
        public int Weight { get; internal set; }

        public GridNode StartNode { get; internal set; }

        public GridNode EndNode { get; internal set; }

        public PathState State { get; internal set; }

        public string ErrorLog { get; internal set; }

        public float CallTime { get; internal set; }

        /// <summary>
        /// Route cells from EndNode backward, StartNode left out; empty on error or when start and
        /// end share a cell.
        /// </summary>
        public List<GridNode> Nodes { get; internal set; }

        /// <summary>
        /// Recomputed on each read from the current StartNode, EndNode and Weight, so its value
        /// changes when Calculate snaps the ends.
        /// </summary>
        public int PathId
        {
            get
            {
                return GenerateId();
            }
        }

        public OnPathDelegate Callback { get; internal set; }

        /// <summary>
        /// Gets the duration of searching.
        /// </summary>
        /// <value>The duration.</value>
        public float Duration { get; private set; }

        /// <summary>
        /// Per-search open and closed sets; both match by Index, since a new PathNode wrapper is
        /// made for the same cell each time it is reached.
        /// </summary>
        private class PathHandler
        {
            private BinaryHeap OpenList = new BinaryHeap(128);

            private Dictionary<int, PathNode> CloseList = new Dictionary<int, PathNode>();

            public void PushOpenNode(PathNode node)
            {
                OpenList.Add(node);
            }

            public PathNode PopOpenNode()
            {
                return OpenList.Remove();
            }

            public int GetOpenNodeIndex(PathNode node)
            {
                return OpenList.IndexOf(node);
            }

            public PathNode GetOpenNode(int index)
            {
                return OpenList.GetNode(index);
            }

            public void SetOpenNode(int index, PathNode node)
            {
                OpenList.SetNode(index, node);
            }

            public void PushCloseNode(PathNode node)
            {
                CloseList.Add(node.Index, node);
            }

            public PathNode GetCloseNode(int index)
            {
                return CloseList.ContainsKey(index) ? CloseList[index] : null;
            }

            public bool IsOpenListEmpty()
            {
                // BinaryHeap stores items from slot 1 and NumberOfItems is one past the last, so 1
                // means empty.
                return OpenList.NumberOfItems <= 1;
            }

            public void ClearList()
            {
                // BinaryHeap.Clear shrinks the array to one slot, so the heap regrows from there
                // as nodes are pushed.
                OpenList.Clear();
                CloseList.Clear();
            }
        }

        #region Calculation

        private PathHandler pathHandler;
        private sbyte[,] direction;
        private GridGraph graph;
        private HeuristicFormula formula;
        private int hEstimation;

        public Path()
        {
            CallTime = Time.realtimeSinceStartup;
            // AstarPath.Instance must already be set when a Path is built.
            direction = AstarPath.Instance.Direction;
            graph = AstarPath.Instance.Graph;
            formula = AstarPath.Instance.Formula;
            hEstimation = AstarPath.Instance.HEstimation;

            Nodes = new List<GridNode>();
        }

        internal void Calculate()
        {
            float timeStamp = Time.realtimeSinceStartup;
            // Both ends are first moved to the nearest tile that fits the unit; if none is found
            // the callback gets the path in the Error state.
            StartNode = graph.GetCloestValidNode(StartNode, EndNode.Position, Weight);

            // invaild node
            if (StartNode == null)
            {
                UtilLog.LogNormal("无效起始点");
                State = PathState.Error;
                this.Callback.Invoke(this);
                return;
            }

            // The end is snapped toward the already snapped start, so these two calls must run in
            // this order.
            EndNode = graph.GetCloestValidNode(EndNode, StartNode.Position, Weight);
            // invaild node
            if (EndNode == null)
            {
                UtilLog.LogNormal("无效终点");
                State = PathState.Error;
                this.Callback.Invoke(this);
                return;
            }

            // Search cache for existing path
            Path path = PathPool<Path>.GetPath(PathId);
            if (path != null)
            {
                // On a cache hit the callback receives the pooled Path, not this one, whose State
                // is left unchanged.
                UtilLog.LogNormal(string.Format("Hit cached, path id - {0}", path.PathId));
                this.Callback.Invoke(path);
                return;
            }
            State = PathState.Calculating;

            pathHandler = new PathHandler();
            PathNode current = new PathNode(EndNode);
            PathNode start = new PathNode(StartNode);

            if (StartNode.Index == EndNode.Index)
            {
                // Start and end on one cell complete at once with an empty Nodes list, and this
                // path is not pooled.
                current.Parent = null;
                pathHandler.PushCloseNode(current);
                State = PathState.Complete;
                this.Callback.Invoke(this);

                return;
            }
            

            pathHandler.ClearList();

            start.Parent = null;
            pathHandler.PushOpenNode(start);

            while (!pathHandler.IsOpenListEmpty())
            {
                // Pops the lowest F = G + H; the search stops when the end cell is popped, not
                // when it is first reached.
                var node = pathHandler.PopOpenNode();
                if (node.Index == EndNode.Index)
                {
                    current = node;
                    State = PathState.Complete;
                    break;
                }

                // Each around node of current node
                for (int i = 0; i < 8; i++)
                {
                    // Entries 0 to 3 of the direction table are axis steps and 4 to 7 diagonal
                    // steps, which the i > 3 cost test below relies on.
                    int x = node.X + direction[i, 0];
                    int y = node.Y + direction[i, 1];
                    if (x < 0 || y < 0 || x > graph.Width - 1 || y > graph.Depth - 1)
                    {
                        continue;
                    }

                    var newNode = new PathNode(graph.Nodes[UtilMap.MakeGridKey(x, y)]);

                    var compNode = pathHandler.GetCloseNode(newNode.Index);
                    if (compNode != null)
                    {
                        continue;
                    }

                    // Unit size, 2x2 moving just in 3x3
                    if (newNode.Weight < Weight)
                    {
                        continue;
                    }

                    // Diagonal moving costs more
                    float g = node.G + (i > 3 ? 2.41f : 1f);

                    var openIndex = pathHandler.GetOpenNodeIndex(newNode);
                    if (openIndex != -1)
                    {
                        // An open entry is kept only if its G is strictly lower; on a tie or a
                        // better g the new wrapper replaces it and SetNode reorders the whole
                        // heap.
                        var openNode = pathHandler.GetOpenNode(openIndex);
                        if (openNode.G < g)
                        {
                            continue;
                        }
                    }

                    newNode.Parent = node;
                    newNode.G = g;
                    // H is an int from CalculateH and G a float; two diagonal steps give G 4.82
                    // where two axis steps give 2.
                    newNode.H = CalculateH(newNode);

                    if (openIndex != -1)
                    {
                        pathHandler.SetOpenNode(openIndex, newNode);
                    }
                    else
                    {
                        pathHandler.PushOpenNode(newNode);
                    }
                }

                // add this node to close list
                pathHandler.PushCloseNode(node);
            }

            // path founded
            if (State == PathState.Complete)
            {

                /*  origin:
                end <- parent <- parent <- .. <- .. parent <- start

                don't add start node!
                */

                for (var curr = current; curr.Parent != null; curr = curr.Parent)
                {

                    // Nodes holds the graph's shared GridNode objects, not the search wrappers.
                    Nodes.Add(graph.Nodes[UtilMap.MakeGridKey(curr.X, curr.Y)]);
                }

                // Cache the path
                PathPool<Path>.Add(this);
                // Duration is set only for paths that complete through the search.
                this.Duration = Time.realtimeSinceStartup - timeStamp;
                UtilLog.LogNormal(string.Format("Path completed, path id - {0} in {1}s", PathId, Duration));
                this.Callback.Invoke(this);
                return;
            }

            // Reached when the open list runs out before the end cell is popped.
            State = PathState.Error;
            this.Callback.Invoke(this);
        }

        internal int GenerateId()
        {
            // Packs start x,y and end x,y (each below 64 on the 50 x 50 grid) and the weight (1-3)
            // into one int, so each route has its own id.
            return (((StartNode.X * 64 + StartNode.Y) * 64 + EndNode.X) * 64 + EndNode.Y) * 4 + Weight;
        }

        private int CalculateH(PathNode newNode)
        {
            int result;
            // With hEstimation 2 and a node 3 cells from the end on x and 4 on y: Manhattan 14,
            // MaxDXDY 8, DiagonalShortCut 2*2*3 + 2*(7 - 6) = 14, Euclidean 10, EuclideanNoSQR 50;
            // any other formula gives 0.
            switch (formula)
            {
                case HeuristicFormula.Manhattan:
                    result = hEstimation * (Math.Abs(newNode.X - EndNode.X) + Math.Abs(newNode.Y - EndNode.Y));
                    break;
                case HeuristicFormula.MaxDXDY:
                    result = hEstimation * (Math.Max(Math.Abs(newNode.X - EndNode.X), Math.Abs(newNode.Y - EndNode.Y)));
                    break;
                case HeuristicFormula.DiagonalShortCut:
                    int diag = Math.Min(Math.Abs(newNode.X - EndNode.X), Math.Abs(newNode.Y - EndNode.Y));
                    int diag2 = Math.Abs(newNode.X - EndNode.X) + Math.Abs(newNode.Y - EndNode.Y);
                    result = hEstimation * 2 * diag + hEstimation * (diag2 - 2 * diag);
                    break;
                case HeuristicFormula.Euclidean:
                    // The int cast truncates, so with hEstimation 1 a distance of about 2.83
                    // becomes 2.
                    result = (int)(hEstimation * Math.Sqrt(Math.Pow(newNode.X - EndNode.X, 2) + Math.Pow(newNode.Y - EndNode.Y, 2)));
                    break;
                case HeuristicFormula.EuclideanNoSQR:
                    result = (int)(hEstimation * (Math.Pow(newNode.X - EndNode.X, 2) + Math.Pow(newNode.Y - EndNode.Y, 2)));
                    break;
                default:
                    result = 0;
                    break;
            }

            return result;
        }

        #endregion
    }
}
