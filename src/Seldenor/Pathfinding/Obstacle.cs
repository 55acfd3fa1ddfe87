using System;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// Equality is by rectangle only, so List.Remove drops the first obstacle with the same bounds.
    /// </summary>
    public class Obstacle : IEquatable<Obstacle>
    {
        /// <summary>
        /// Gets or sets the start x coordinate.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Gets or sets the start y coordinate.
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Gets or sets the size of the x.
        /// </summary>
        public int XSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the y.
        /// </summary>
        public int YSize { get; set; }

        public bool Equals(Obstacle other)
        {
            return X == other.X && Y == other.Y && XSize == other.XSize && YSize == other.YSize;
        }
    }
}
