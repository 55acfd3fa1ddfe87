/*
 * Byte-backed enum counting up from Normal = 1, so the later members take 2 through 9 in listed
 * order, and reordering them changes their values.
 */
using UnityEngine;

public enum BuildingState : byte
{
    Normal = 1, SetMassPoint, NormalAndLeagueEntered, NormalAndBunkerEmpty, Upgrading,
    Researching, NormalAndLeagueNotEntered, NormalAndBunkerNotEmpty, Repairing,
}
