using System;

namespace Seldenor.Pathfinding
{
    /// <summary>
    /// Binary Heap implementation.
    /// </summary>
    public class BinaryHeap
    {
        public int NumberOfItems { get; private set; }

        private PathNode[] binaryHeap;

        private float growthFactor = 2;

        public BinaryHeap(int numberOfElements)
        {
            binaryHeap = new PathNode[numberOfElements];
            // Slot 0 is never used; the root lives at index 1, so NumberOfItems is one more than
            // the real count.
            NumberOfItems = 1;
        }

        /// <summary>
        /// Add item to binary heap and reorder
        /// </summary>
        /// <param name="node"></param>
        public void Add(PathNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("Sending null node to Binary Heap");
            }

            // resize heap if it's full
            if (NumberOfItems == binaryHeap.Length)
            {
                // get the new length of array
                int newLength = Math.Max(binaryHeap.Length + 4, (int)Math.Round(binaryHeap.Length * growthFactor));

                // The growth is capped at 2^18 slots so a runaway search fails with an exception
                // instead of growing without bound.
                if (newLength > 1 << 18)
                {
                    // 1 << 18 = 2^18 and it's too big for a binary heap.
                    // Throw here to prevent the pathfinding from running in an infinite loop.
                    throw new Exception("Binary Heap Size is larger than 2^18. A heap size this large is probably cause the pathfinding running in a infinite loop.");
                }

                PathNode[] newArray = new PathNode[newLength];
                for (int i = 0; i < binaryHeap.Length; i++)
                {
                    newArray[i] = binaryHeap[i];
                }

                binaryHeap = newArray;
            }

            binaryHeap[NumberOfItems] = node;

            int index = NumberOfItems;
            float key = node.F;

            // Sift up: parent of index i is i / 2 because of the 1-based layout.
            while (index != 1)
            {
                int halfIndex = index / 2;
                if (key < binaryHeap[halfIndex].F)
                {
                    binaryHeap[index] = binaryHeap[halfIndex];
                    binaryHeap[halfIndex] = node;
                    index = halfIndex;
                }
                else
                {
                    break;
                }
            }

            NumberOfItems += 1;
        }

        /// <summary>
        /// Removes the first element from the binary heap. 
        /// Performance is O(log N).
        /// </summary>
        /// <returns></returns>
        public PathNode Remove()
        {
            // After the decrement NumberOfItems points at the last live slot, which is moved to
            // the root.
            NumberOfItems--;
            PathNode removedNode = binaryHeap[1];
            binaryHeap[1] = binaryHeap[NumberOfItems];

            int swapIndex = 1;
            int index = 1;
            do
            {
                index = swapIndex;

                int left = index * 2, right = index * 2 + 1;

                // Check binary heap size bounds
                if (right < NumberOfItems)
                {
                    if (binaryHeap[index].F >= binaryHeap[left].F)
                    {
                        swapIndex = left;
                    }
                    if (binaryHeap[swapIndex].F >= binaryHeap[right].F)
                    {
                        swapIndex = right;
                    }
                }
                else if (left <= NumberOfItems)
                {
                    if (binaryHeap[index].F >= binaryHeap[left].F)
                    {
                        swapIndex = left;
                    }
                }

                // If the value hasn't changed no need to swap
                if (index == swapIndex)
                {
                    continue;
                }

                PathNode tmpNode = binaryHeap[index];
                binaryHeap[index] = binaryHeap[swapIndex];
                binaryHeap[swapIndex] = tmpNode;
            } while (index != swapIndex);

            return removedNode;
        }

        public void Clear()
        {
            NumberOfItems = 1;
            // The array is shrunk to one slot; the next Add grows it to max(1 + 4, 2) = 5.
            binaryHeap = new PathNode[NumberOfItems];
        }

        /// <summary>
        /// Search and return the first index of binary heap
        /// for the specified node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public int IndexOf(PathNode node)
        {
            // Linear O(N) scan that compares by grid Index, since the PathNode objects are new for
            // each neighbour visit.
            for (int i = 1; i < NumberOfItems; i++)
            {
                var n = binaryHeap[i];
                if (n.Index == node.Index)
                {
                    return i;
                }
            }

            return -1;
        }

        public PathNode GetNode(int index)
        {
            return binaryHeap[index];
        }

        /// <summary>
        /// Set the specified node and rebuild binary heap
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="node">Node.</param>
        public void SetNode(int index, PathNode node)
        {
            binaryHeap[index] = node;

            Rebuild();
        }

        /// <summary>
        /// Reorder the binary heap when a node changed due to action outside of heap.
        /// </summary>
        private void Rebuild()
        {
            // Sifts every node up again in O(N log N); a replaced node with a lower F moves toward
            // the root.
            for (int i = 2; i < NumberOfItems; i ++)
            {
                var childIndex = i;
                PathNode node = binaryHeap[i];
                float key = node.F;

                while (childIndex != 1)
                {
                    var parentIndex = childIndex / 2;
                    if (key < binaryHeap[parentIndex].F)
                    {
                        binaryHeap[childIndex] = binaryHeap[parentIndex];
                        binaryHeap[parentIndex] = node;
                        childIndex = parentIndex;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }
}
