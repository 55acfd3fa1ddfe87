using System.Collections.Generic;

/// <summary>
/// The waiting soldiers of one type, first in first out; population is what one of them takes
/// from the round's population when deployed.
/// </summary>
public class DeploySoldierQueue
{
    public string type;
    public int population;
    Queue<DeploySoldierData> queue = new Queue<DeploySoldierData>();

    public DeploySoldierQueue(string type, int population)
    {
        this.type = type;
        this.population = population;
    }

    public int Count()
    {
        return queue.Count;
    }

    public void Push(DeploySoldierData data)
    {
        queue.Enqueue(data);
    }

    /// <summary>
    /// The next soldier, or null when the queue is empty.
    /// </summary>
    public DeploySoldierData Pop()
    {
        if (queue.Count == 0)
        {
            return null;
        }
        return queue.Dequeue();
    }
}
