/*
 * Keeps a Width by Depth grid of nodes and stamps rectangular obstacles onto it as cell weights:
 * footprint cells get 0, ring i around the footprint (FalloffInterval cells thick) gets i, up to
 * Falloff - 1, and untouched cells keep Falloff. Scan must run first, because it creates Nodes,
 * Obstacles and obstacleCache and drops any earlier obstacles. AddObstacle stamps over the current
 * weights, and Remove resets the affected square and then restamps every remaining obstacle.
 * obstacleCache records, per weight layer, which obstacle claimed each cell, and
 * GetCloestValidNode uses it to move a blocked node to the nearest cell heavy enough for a unit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// A node's Weight is the heaviest unit that may stand on it: Path and GetCloestValidNode
    /// accept a cell only when its Weight is at least the unit's weight.
    /// </summary>
    public class GridGraph
    {
        // Path weight cache, show which path has been occupied

        private Dictionary<int, Dictionary<int, Obstacle>> obstacleCache;

        /// <summary>
        /// Grid width, counts from x axis.
        /// </summary>
        /// <value>
        /// Value must be an integer greater than 0.
        /// </value>
        public int Width { get; set; }

        /// <summary>
        /// Grid depth, counts from z axis, generally z equils to y axis in 3D space.
        /// </summary>
        /// <value>
        /// Value must be an integer greater than 0.
        /// </value>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets the center.
        /// </summary>
        /// <value>
        /// The center which indicates the map.
        /// </value>
        public Vector3 Center { get; set; }

        /// <summary>
        /// Remove restamps from this list in insertion order, so on shared cells a later obstacle
        /// overwrites an earlier one's cache entries.
        /// </summary>
        public List<Obstacle> Obstacles { get; set; }

        /// <summary>
        /// Weight of a free cell; the rings use weights 1 to Falloff - 1.
        /// </summary>
        public int Falloff { get; set; }

        public int FalloffInterval { get; set; }

        /// <summary>
        /// Keyed by UtilMap.MakeGridKey(x, y), the same value stored in each node's Index; null
        /// until Scan runs.
        /// </summary>
        public Dictionary<int, GridNode> Nodes { get; private set; }

        public void Scan()
        {
            Obstacles = new List<Obstacle>();
            obstacleCache = new Dictionary<int, Dictionary<int, Obstacle>>();
            Nodes = new Dictionary<int, GridNode>();
            for (int x = 0;x < Width;x++)
            {
                for (int y = 0;y < Depth;y++)
                {
                    // Position is the cell centre at height 0, so cell (3, 7) sits at (3.5, 0,
                    // 7.5).
                    var node = new GridNode
                        {
                            X = x,
                            Y = y,
                            Weight = Falloff,
                            Position = new Vector3(x + 0.5f, 0, y + 0.5f),
                            Index = UtilMap.MakeGridKey(x, y)
                        };
                    Nodes.Add(UtilMap.MakeGridKey(x, y), node);
                }
            }
        }

        public void AddObstacle(Obstacle ob)
        {
            // Obstacles is null until Scan has run; the new obstacle is stamped over the current
            // weights without clearing them.
            Obstacles.Add(ob);
            ScanObstacle(ob);
        }

        public void Remove(Obstacle ob)
        {
            // List.Remove compares through Obstacle's IEquatable Equals, so any instance with the
            // same X, Y, XSize and YSize removes the stored one.
            Obstacles.Remove(ob);

            // The reset square is the outermost ring: with Falloff 3 and FalloffInterval 1, a 3x3
            // obstacle at (20, 27) resets x 18..24 and y 25..31.
            int x = ob.X - FalloffInterval * (Falloff - 1);
            int y = ob.Y - FalloffInterval * (Falloff - 1);
            int xs = ob.XSize + 2 * FalloffInterval * (Falloff - 1);
            int ys = ob.YSize + 2 * FalloffInterval * (Falloff - 1);

            for (int i = x; i < x + xs; i++)
            {
                for (int j = y; j < y + ys; j++)
                {
                    // check node is out of map or not
                    if (!Map.IsCoorValid(new Int2(i, j)))
                    {
                        continue;
                    }

                    int key = UtilMap.MakeGridKey(i, j);
                    // Cells here go back to free even when another obstacle also covers them; the
                    // restamp below lowers them again.
                    Nodes[key].Weight = Falloff;
                }
            }

            // The whole cache is rebuilt, because its entries may name the removed obstacle or one
            // that it had overwritten.
            obstacleCache.Clear();
            foreach(var obs in Obstacles)
            {
                ScanObstacle(obs);
            }
        }

        /// <summary>
        /// Get the closet node with specified weight, considering the node is occupied or not.
        /// </summary>
        /// <returns>Null if not exist.</returns>
        /// <param name="origin">Original grid node</param>
        /// <param name="target">Target position</param>
        /// <param name="weight">1,2,3</param>
        public GridNode GetCloestValidNode(GridNode origin, Vector3 target, int weight)
        {
            // invalid coordinate
            var topLeft = Int2.Invalid;
            var bottomRight = Int2.Invalid;

            Obstacle obs = null;
            // Layers are checked from 0 upward and only below the unit's weight, so the first hit
            // is the lowest layer listing the origin cell; for weight 1 only the footprint layer
            // is consulted.
            for (int i = 0; i < weight; i++)
            {
                if (!obstacleCache.ContainsKey(i) || !obstacleCache[i].ContainsKey(origin.Index))
                {
                    continue;
                }

                obs = obstacleCache[i][origin.Index];
                break; 
            }

            // current is valid node
            if (obs == null)
            {
                // Origin is kept when no layer under the unit's weight lists it.
                return origin;
            }

            // The search box surrounds the obstacle, not origin: for weight 2 and a 3x3 obstacle
            // at (20, 27) it spans x 18..24 and y 25..31, which with Falloff 3 and FalloffInterval
            // 1 is the weight-2 ring.
            topLeft.x = obs.X - weight;
            topLeft.y = obs.Y - weight;
            bottomRight.x = obs.X + obs.XSize + (weight - 1);
            bottomRight.y = obs.Y + obs.YSize + (weight - 1);

            if (topLeft.x < 0)
            {
                topLeft.x = 0;
            }

            if (topLeft.y < 0)
            {
                topLeft.y = 0;
            }

            // The 0..49 clamp matches the 50 by 50 graph that AstarPath builds, and keeps the
            // Nodes lookups below inside the grid.
            if (bottomRight.x >= 50)
            {
                bottomRight.x = 49;
            }

            if (bottomRight.y >= 50)
            {
                bottomRight.y = 49;
            }

            // extend radius
            int extend = 5;

            float distance = -1;
            GridNode closet = null;

            // find valid node
            for (int e = 0; e < extend; e++)
            {
                for (int i = topLeft.x; i <= bottomRight.x; i++)
                {
                    for (int j = topLeft.y; j <= bottomRight.y; j++)
                    {
                        var n = Nodes[UtilMap.MakeGridKey(i, j)];
                        // Cells lighter than the unit's weight cannot hold it.
                        if (n.Weight < weight)
                        {
                            continue;
                        }

                        float dist = Vector3.Distance(n.Position, target);
                        // While distance is still -1 the first acceptable cell is taken; after
                        // that only a strictly shorter distance replaces it, so ties keep the cell
                        // met first in x-then-y order.
                        if (Mathf.Abs(distance - (-1)) < float.Epsilon || dist < distance)
                        {
                            distance = dist;
                            closet = n;
                        }
                    }
                }

                // Returns after the first pass that finds a cell; otherwise the box grows by one
                // cell per side, clamped to the grid, for five passes in all, and null comes back
                // if none succeeds.
                if (closet != null)
                {
                    return closet;
                }

                // extend radius
                topLeft.x -= 1;
                topLeft.y -= 1;
                if (topLeft.x < 0)
                {
                    topLeft.x = 0;
                }
                if (topLeft.y < 0)
                {
                    topLeft.y = 0;
                }

                bottomRight.x += 1;
                bottomRight.y += 1;
                if (bottomRight.x >= 50)
                {
                    bottomRight.x = 49;
                }
                if (bottomRight.y >= 50)
                {
                    bottomRight.y = 49;
                }
            }

            // invalid node
            return closet;
        }

        /// <summary>
        /// Scans the obstacle and adding into path weight cache dictionary.
        /// </summary>
        /// <param name="ob">Ob.</param>
        private void ScanObstacle(Obstacle ob)
        {
            // Footprint cells go into layer 0, reusing that layer's dictionary if it exists; a
            // later obstacle on the same cell replaces the earlier entry.
            Dictionary<int, Obstacle> drict = obstacleCache.ContainsKey(0) ? obstacleCache[0] : new Dictionary<int, Obstacle>();
            // weight is 0 must be occupied
            for (int i = ob.X; i < ob.X + ob.XSize; i ++)
            {
                for (int j = ob.Y; j < ob.Y + ob.YSize; j ++)
                {
                    // check node is out of map or not
                    if (!Map.IsCoorValid(new Int2(i, j)))
                    {
                        continue;
                    }

                    int key = UtilMap.MakeGridKey(i, j);
                    // Weight 0 is below every unit weight, which runs from 1 to 3.
                    Nodes[key].Weight = 0;
                    if (drict.ContainsKey(key))
                    {
                        drict[key] = ob;
                    }
                    else
                    {
                        drict.Add(key, ob);
                    }
                }
            }

            // A new layer dictionary is registered only after it is filled; an existing one was
            // updated in place.
            if (!obstacleCache.ContainsKey (0)) {
                obstacleCache.Add (0, drict);
            }
            
            // weight is others 
            for (int i = 1; i < Falloff; i++) {
                Dictionary<int, Obstacle> obstacleDict;
                if (obstacleCache.ContainsKey (i)) {
                    obstacleDict = obstacleCache [i];
                } else {
                    obstacleDict = new Dictionary<int, Obstacle> ();
                }
                
                // Ring i reaches FalloffInterval * i cells past each side: with interval 1, ring 2
                // around a 3x3 obstacle at (20, 27) covers x 18..24 and y 25..31 before the weight
                // check leaves only the outer band.
                var x = ob.X - FalloffInterval * i;
                var y = ob.Y - FalloffInterval * i;
                var xs = ob.XSize + 2 * FalloffInterval * i;
                var ys = ob.YSize + 2 * FalloffInterval * i;
                
                for (int j = x; j < x + xs; j++) {
                    for (int k = y; k < y + ys; k++) {
                        // check node is out of map or not
                        if (!Map.IsCoorValid(new Int2(j, k))) {
                            continue;
                        }
                        
                        int key = UtilMap.MakeGridKey(j, k);
                        
                        // Cells already lower, such as the footprint, inner rings or another
                        // obstacle's closer ring, keep their weight; a cell whose weight equals i
                        // is re-recorded under this obstacle.
                        if (Nodes[key].Weight < i) {
                            continue;
                        }
                        
                        // A cell lowered here stays listed in any higher layer it was put into
                        // earlier.
                        Nodes[key].Weight = i;
                        if (obstacleDict.ContainsKey (key)) {
                            obstacleDict [key] = ob;
                        } else {
                            obstacleDict.Add (key, ob);
                        }
                    }
                }
                if (!obstacleCache.ContainsKey (i)) {
                    obstacleCache.Add (i, obstacleDict);
                }
            }
        }
    }
}
