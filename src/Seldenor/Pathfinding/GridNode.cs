using UnityEngine;

namespace Seldenor.Pathfinding
{

    /// <summary>
    /// One map tile; Weight 0 is blocked, and higher values up to Falloff mean more room around the
    /// tile.
    /// </summary>
    public class GridNode
    {
        public int X { get; set; }

        public int Y { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the weight to indicates it's occupied or ability of being occupied.
        /// </summary>
        /// <value>0,1,2,3</value>
        public int Weight { get; set; }

        public Vector3 Position { get; set; }

        public override string ToString()
        {
            return string.Format("{0},{1}-{2}", X, Y, Weight);
        }
    }
}
