/*
 * Requests one path when the object starts, from its own position to a fixed cell, and paints the
 * returned cells blue in the debug grid renderer.
 */
using System.Collections;

using UnityEngine;

namespace Seldenor.Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public GameObject Target;

        IEnumerator Start()
        {
            // wait one frame
            yield return new WaitForEndOfFrame();

            // Unit size 5 maps to weight 3, and the end floors to cell (0, 3).
            AstarPath.Instance.StartPath(transform.position, new Vector3(0f, 0.5f, 3f), 5, OnPathComplete);
        }

        private void OnPathComplete(Path p)
        {
            foreach(var n in p.Nodes)
            {
                var g = AstarPath.Instance.renderer.Grids[n.Index];
                g.renderer.material.color = Color.blue;
            }
        }
    }
}
