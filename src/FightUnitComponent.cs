/*
 * Lets FightUnit.GetGObjFightUnit map a collider's object back to its FightUnit.
 */
using UnityEngine;

public class FightUnitComponent : MonoBehaviour
{
    public FightUnit fightUnit { get; set; }
}
