using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// Singleton route service: requests are queued by StartPath and worked off one per frame by
    /// CalculatePaths, finished routes are cached in PathPool.
    /// </summary>
    public class AstarPath : MonoBehaviour
    {
        public static AstarPath Instance
        {
            get { return _instance; }
        }

        private static AstarPath _instance;

        /// <summary>
        /// Number of weight rings around an obstacle; also the weight given to free tiles, so a
        /// free tile has weight Falloff.
        /// </summary>
        public int Falloff = 3;

        public int FalloffInterval = 1;

        public bool IsPause = true;

        public GridGraph Graph;

        /// <summary>
        /// Used by Path when it is constructed, so changing it affects only paths created
        /// afterwards.
        /// </summary>
        public HeuristicFormula Formula = HeuristicFormula.Manhattan;

        public int HEstimation = 2;

        /// <summary>
        /// The first four rows are straight steps and the last four diagonal; Path.Calculate relies
        /// on index &gt; 3 meaning diagonal, so keep that order.
        /// </summary>
        [HideInInspector]
        public sbyte[,] Direction = new sbyte[8,2] {
            {0,-1},
            {1,0},
            {0,1},
            {-1,0},
            {1,-1},
            {1,1},
            {-1,1},
            {-1,-1}
        };

        private readonly Queue<Path> pathRequests = new Queue<Path>();

        public GridNodesRenderer renderer;

        public GameObject SoldierSelection;

        public Transform SoldierSelectionContainer;

        private List<Obstacle> Obstacles = new List<Obstacle> { 
            new Obstacle(){X=17,Y=18,XSize=10,YSize=1},
            new Obstacle(){X=20,Y=27,XSize=3,YSize=3},
            new Obstacle(){X=25,Y=27,XSize=3,YSize=3},
            new Obstacle(){X=31,Y=27,XSize=2,YSize=2}
        };

        /// <summary>
        /// The instance is set before anything else because Path's constructor reads
        /// AstarPath.Instance.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            // The coroutine is started before Initialize, but its first pass only runs on a later
            // frame, after Graph is built.
            StartCoroutine(CalculatePaths());
            Initialize();
        }

        public void Initialize()
        {
            // The size is fixed at 50 x 50, matching the 50/49 bounds hard-coded in
            // GridGraph.GetCloestValidNode.
            Graph = new GridGraph
            {
                Width = 50,
                Depth = 50,
                Center = Map.Center,
                Falloff = Falloff,
                FalloffInterval = FalloffInterval
            };

            Resume();
            // Scan rebuilds every node and clears the obstacle lists, so obstacles added earlier
            // are dropped.
            ReScanGraph();
        }

        public void ReScanGraph()
        {
            Graph.Scan();
        }

        public void AddObstacle(Obstacle obstacle)
        {
            Graph.AddObstacle(obstacle);
        }

        public void RemoveObstacle(Obstacle obstacle)
        {
            Graph.Remove(obstacle);
        }

        public void Pause()
        {
            IsPause = true;
        }

        public void Resume()
        {
            IsPause = false;
        }

        /// <summary>
        /// Starts the path.
        /// </summary>
        /// <param name="start">Start position, y axes value will be ignored.</param>
        /// <param name="end">End position, y axes value will be ignored.</param>
        /// <param name="unitSize">Unit size, only one of 1,2,3 can be accepted.</param>
        /// <param name="callback">Callback when path completes.</param>
        public void StartPath(Vector3 start, Vector3 end, int unitSize, OnPathDelegate callback)
        {
            // Flooring maps a world position to the tile containing it, for example x = 3.7 gives
            // tile 3; y is ignored.
            Int2 s = new Int2(Mathf.FloorToInt(start.x), Mathf.FloorToInt(start.z));
            Int2 e = new Int2(Mathf.FloorToInt(end.x), Mathf.FloorToInt(end.z));
            UtilLog.LogWarning(string.Format("Start node is {0}-{1}, end node is {2}-{3}",s.x,s.y,e.x,e.y));
            StartPath(s, e, unitSize, callback);
        }

        /// <summary>
        /// Starts the path.
        /// </summary>
        /// <param name="start">Start position, x,y axes value of Int2 indicates the grid x,y value.</param>
        /// <param name="end">End position, x,y axes value of Int2 indicates the grid x,y value.</param>
        /// <param name="unitSize">Unit size, only one of 1,2,3 can be accepted.</param>
        /// <param name="callback">Callback when path completes.</param>
        public void StartPath(Int2 start, Int2 end, int unitSize, OnPathDelegate callback)
        {
            // Indexing Nodes throws KeyNotFoundException for tiles outside the graph, at request
            // time rather than in the worker.
            Path path = new Path
                {
                    StartNode = Graph.Nodes[UtilMap.MakeGridKey(start.x, start.y)],
                    EndNode = Graph.Nodes[UtilMap.MakeGridKey(end.x, end.y)],
                    Weight = CalculateUnitWeight(unitSize),
                    Callback = callback,
                    State = PathState.Queued
                };

            pathRequests.Enqueue(path);
            UtilLog.LogNormal(string.Format("New request added, queue count is {0}", pathRequests.Count));
        }

        /// <summary>
        /// Clear all queues and all cached Path
        /// </summary>
        public void Clear()
        {
            pathRequests.Clear();
            PathPool<Path>.Clear();
        }

        /// <summary>
        /// One request per frame at most; while paused or empty it only yields, so the queue keeps
        /// building up.
        /// </summary>
        private IEnumerator CalculatePaths()
        {
            while (true)
            {
                if (IsPause || pathRequests.Count == 0)
                {
                    yield return null;
                    continue;
                }

                var p = pathRequests.Dequeue();
                p.Calculate();

                // wait one frame
                yield return null;
            }
        }

        private void InitDebugGridRenderer()
        {
            var renderer = new GameObject("Grid Nodes Renderer");
            renderer.transform.parent = transform;
            this.renderer = renderer.AddComponent<GridNodesRenderer>();
        }

        /// <summary>
        /// Calculate the unit weight by volume
        /// </summary>
        /// <param name="size">Anyway only 1,2,3 is acceptable.</param>
        /// <returns></returns>
        private int CalculateUnitWeight(int size)
        {
            // Size 1 gives weight 1, sizes 2–3 give 2, above 3 gives 3; zero and negative sizes
            // count as 1.
            int weight = 0;
            if (size <= 1)
            {
                weight = 1;
            }
            else if ((size > 1) && (size <= 3))
            {
                weight = 2;
            }
            else if (size > 3)
            {
                weight = 3;
            }

            return weight;
        }
    }
}
