using System;
using UnityEngine;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// Search record for one tile visit; X, Y, Weight and Index come from the wrapped GridNode.
    /// </summary>
    public class PathNode
    {
        public PathNode(GridNode node)
        {
            this.Node = node;
        }

        public GridNode Node { get; set; }

        public int X { get { return Node.X; } }

        public int Y { get { return Node.Y; } }

        public int Weight { get { return Node.Weight; } }

        public int Index { get { return Node.Index; } }

        /// <summary>
        /// Gets or sets this node parent.
        /// </summary>
        public PathNode Parent { get; set; }

        /// <summary>
        /// Gets or sets this node path id.
        /// </summary>
        public int PathId { get; set; }

        private float g;
        /// <summary>
        /// Gets or sets the distance from this node to start node.
        /// </summary>
        public float G
        {
            get
            {
                return g;
            }
            set
            {
                g = value;
            }
        }

        private float h;
        /// <summary>
        /// Gets or sets the distance from this node to end node.
        /// </summary>
        public float H
        {
            get
            {
                return h;
            }
            set
            {
                h = value;
            }
        }

        /// <summary>
        /// Gets the sum of G and H.
        /// </summary>
        public float F
        {
            get
            {
                return g + h;
            }
        }
    }
}
