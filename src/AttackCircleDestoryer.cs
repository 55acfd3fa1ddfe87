/*
 * Destroys groups of game objects after a delay. Each PlayEffect call cancels the pending timer,
 * destroys the previously held group at once and schedules the new group for destruction after t
 * seconds. Whatever group is held when this component is destroyed goes with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackCircleDestoryer : MonoBehaviour {

	List<GameObject> tempTarget = new List<GameObject>();
	IEnumerator weakEffectRoutine;
	
	public void PlayEffect(List<GameObject> go, float t) 
	{
		if (weakEffectRoutine != null)
		{
			StopCoroutine(weakEffectRoutine);
		}
		if (tempTarget != null)
		{
            // The earlier group is destroyed now instead of waiting for its cancelled timer.
            StartCoroutine(Destroyer(tempTarget));
		}

		tempTarget = go;
		weakEffectRoutine = WeakEffect(go,t);
		StartCoroutine(weakEffectRoutine);
	}

	
	public void PlayEffect(GameObject go, float t) 
	{
		List<GameObject> sumGo = new List<GameObject>();
		sumGo.Add(go);
		PlayEffect(sumGo,t);
	}

	IEnumerator WeakEffect( List<GameObject> targets,float duration)
	{
		yield return new WaitForSeconds(duration);
        StartCoroutine(Destroyer(targets));
	}

	IEnumerator Destroyer(List<GameObject>go)
	{
		for (int i = 0; i < go.Count; i++)
		{
			// Pauses 0.02 s before objects 0, 5, 10 and so on, so a large group is destroyed over
			// several frames.
			if (i%5==0)
			{
				yield return new WaitForSeconds(0.02f);
			}

			if (go[i]!=null)
			{
				Destroy (go[i]);
			}
		}
	}

	void OnDestroy()
	{
		for (int i = 0; i < tempTarget.Count; i++) 
		{
			Destroy (tempTarget[i]);
		}
	}
}
