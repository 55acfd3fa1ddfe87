using System.Collections.Generic;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// Static cache per T; Add and GetPath lock on Pool, but Clear replaces Pool without taking the
    /// lock.
    /// </summary>
    public class PathPool<T> where T : Path
    {
        public static Dictionary<int, T> Pool { get; private set; }

        static PathPool ()
        {
            Pool = new Dictionary<int, T>();
        }

        /// <summary>
        /// Add specified path to pool
        /// </summary>
        /// <param name="path">Path.</param>
        public static void Add(T path)
        {
            lock (Pool)
            {
                Pool.Add(path.PathId, path);
            }
        }

        /// <summary>
        /// Gets the path by searched id.
        /// </summary>
        /// <returns>The path.</returns>
        /// <param name="id">Identifier.</param>
        public static T GetPath(int id)
        {
            lock (Pool)
            {
                return Pool.ContainsKey(id) ? Pool[id] : null;
            }
        }

        public static void Clear()
        {
            Pool.Clear();
            Pool = new Dictionary<int, T>();
        }
    }
}
