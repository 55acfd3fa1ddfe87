using UnityEngine;

/// <summary>
/// Starts at 1, so a zero value is no named way.
/// </summary>
public enum BulletMoveWay : byte
{
	StraightLine	=	1, // 直行
	Laser			= 	2, // 激光类型
	CurveLine		=	3, // 弧线类型
	Directional		=	4, // 定向
}
