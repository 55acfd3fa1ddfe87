/*
 * Defense building type that adds no members to BuildingBase.
 */
using UnityEngine;

public class DefenseBuilding : BuildingBase {

}
