using System;
using UnityEngine;

namespace Seldenor.Pathfinding
{
    #region Enum Definition

    /// <summary>
    /// Values start at 1, so default(HeuristicFormula) is 0 and matches no member. EuclideanNoSQR
    /// skips the square root, so its estimates grow quadratically: dx=3, dy=4 gives 25, while
    /// Euclidean gives 5.
    /// </summary>
    public enum HeuristicFormula : byte
    {
        /** Manhattan distance heuristic.
	 * <code> Math.Abs(p.x - end.x) + Math.Abs(p.y - end.y) </code>
	 */
        Manhattan = 1,

        /** The DX+DY Heuristic can not be used with a cost function in this version.*/
        MaxDXDY = 2,

        /** Diagonal Shortcut Heuristic.
	 * <code>if DX > DY</code>\n
         <code>var f = Hypo2*DY + SQT2*(DX-DY);</code>\n
         <code>else</code>\n
	 <code>var f = Hypo2*DX + SQT2*(DY-DX);</code>
	 */
        DiagonalShortCut = 3,

        /** Euclidean distance heuristic.
	 * <code>
	 * Squared Root (dx*dx + dy*dy)
	 * </code>
	 */
        Euclidean = 4,

        /**
	 * EuclideanNoSQR is the squared euclidean distance heuristic.
	 * <code>
	 * dx*dx + dy*dy
	 * </code>
	 */
        EuclideanNoSQR = 5
    }


    /** Represents the current state of a path */
    public enum PathState : byte
    {
        /** Currently in the path pool waiting to be served */
        Queued = 1,

        /** The Path is currently being calculated by the Pathfinder\n
         * It is no longer in the pool waiting to be served.\n
         * This is to prevent several pathfinding threads to search the same path at the same time.\n
         * Do not use pooling with multiple pathfinder threads (or with only one tripple-speed one for that matter).
         */
        Calculating = 2,

        /** The Path has been fully calculated with success and can be used */
        Complete = 3,

        /** The Pathfinder failed to return a valid path between the nodes */
        Error = 4
    }

    #endregion

    #region Delegates

    /** Delegate used to declare a event function to be called when a path is found or an error has occured while finding the path */
    public delegate void OnPathDelegate( Path p );

    #endregion
}
