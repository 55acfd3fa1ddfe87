/*
 * Marine-type Soldier subclass adding nothing; construction defers to Soldier entirely.
 */
using UnityEngine;

public class BombBot : Soldier
{
    public BombBot() : base()
    {

    }
}
