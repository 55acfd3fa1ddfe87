/*
 * Plain Soldier subclass; all behaviour and construction come from Soldier.
 */
using UnityEngine;

public class Marine : Soldier
{
    public Marine() : base()
    {

    }
}
