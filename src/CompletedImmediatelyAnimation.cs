using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Takes the place of ConstructionParticleController on a building model copied into the
/// finish-now panel: the construction effects (children ConstructEffect_01, _02, ...) light up
/// one after another in a loop, so the preview shows the building being built.
/// </summary>
public class CompletedImmediatelyAnimation : MonoBehaviour
{
	const float STEP_TIME = 0.5f;

	List<Transform> effects = new List<Transform>();
	int current = -1;

	void Start()
	{
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			if (t.name.StartsWith("ConstructEffect_"))
			{
				effects.Add(t);
			}
		}
		effects.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		if (effects.Count > 0)
		{
			InvokeRepeating("NextEffect", 0f, STEP_TIME);
		}
	}

	void NextEffect()
	{
		if (current >= 0 && effects[current] != null)
		{
			effects[current].gameObject.SetActive(false);
		}
		current = (current + 1) % effects.Count;
		if (effects[current] != null)
		{
			effects[current].gameObject.SetActive(true);
		}
	}
}
