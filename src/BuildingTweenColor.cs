using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes a selected building pulse in colour: every renderer of the building tweens its
/// material colour towards a highlight and back until Clear. The original colours are kept so
/// Clear puts them back. CloneClear strips the pulse from a copy of a building (a model cloned
/// for a panel, given by its BuildingBase), since Instantiate copies the tween components too.
/// </summary>
public class BuildingTweenColor : MonoBehaviour
{
	const float DURATION = 0.6f;
	static readonly Color HIGHLIGHT = new Color(0.6f, 0.6f, 0.6f, 1f);

	static List<BuildingTweenColor> shown = new List<BuildingTweenColor>();

	Renderer target;
	Color originColor;
	float elapsed;

	public static void AddShow(BuildingBase building)
	{
		Clear();
		if (building == null)
		{
			return;
		}
		foreach (Renderer r in building.GetComponentsInChildren<Renderer>())
		{
			if (r.material == null)
			{
				continue;
			}
			BuildingTweenColor tween = r.gameObject.AddComponent<BuildingTweenColor>();
			tween.target = r;
			tween.originColor = r.material.color;
			shown.Add(tween);
		}
	}

	public static void Clear()
	{
		foreach (BuildingTweenColor tween in shown)
		{
			if (tween != null)
			{
				tween.Restore();
				Destroy(tween);
			}
		}
		shown.Clear();
	}

	/// <summary>
	/// Removes the pulse from the object and its children, leaving the colour the clone was made
	/// with where the original colour is known.
	/// </summary>
	public static void CloneClear(BuildingBase clone)
	{
		if (clone == null)
		{
			return;
		}
		foreach (BuildingTweenColor tween in clone.GetComponentsInChildren<BuildingTweenColor>())
		{
			if (shown.Contains(tween))
			{
				continue;
			}
			tween.Restore();
			Destroy(tween);
		}
	}

	void Restore()
	{
		if (target != null && target.material != null)
		{
			target.material.color = originColor;
		}
	}

	void Update()
	{
		if (target == null || target.material == null)
		{
			return;
		}
		elapsed += Time.deltaTime;
		// Goes from the original colour to the highlight and back once per DURATION * 2.
		float t = Mathf.PingPong(elapsed / DURATION, 1f);
		target.material.color = Color.Lerp(originColor, originColor + HIGHLIGHT, t);
	}
}
