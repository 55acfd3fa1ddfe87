/*
 * Soldier subclass with no own state; its constructor only calls Soldier's.
 */
using UnityEngine;

public class Firebat : Soldier
{
    public Firebat() : base()
    {

    }
}
