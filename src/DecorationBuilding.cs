using UnityEngine;

/// <summary>
/// 装饰建筑类。
/// </summary>
public class DecorationBuilding : BuildingBase {

}
