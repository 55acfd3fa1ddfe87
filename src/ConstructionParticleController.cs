/*
 * Finds the child objects named ConstructEffect_01 up to ConstructEffect_N, where N is
 * ParticleAmount, and hides them. It then indexes them by that 1-based number, so StartParticle
 * and StopParticle can show or hide one by id. Ids with no matching child are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstructionParticleController : MonoBehaviour
{

    public int ParticleAmount;
    /// <summary>
    /// key : id
    /// </summary>
    private Dictionary<int,Transform> particles = new Dictionary<int, Transform>();
		
    private void Awake()    
    {
        if (ParticleAmount == 0)
        {
            return;
        }

        List<string> names = new List<string>();
	    for (int i = 0; i < ParticleAmount; i++)
	    {
            // "d02" pads the number to two digits: i = 0 gives "ConstructEffect_01" and i = 11
            // gives "ConstructEffect_12".
            names.Add(String.Format("ConstructEffect_{0:d02}",i+1));

	    }
        foreach (var t in transform.GetComponentsInChildren<Transform>())
        {
            for (int i = 0; i < names.Count; i++)
            {
                if (names[i] == t.name)
                {
                    t.gameObject.SetActive(false);
                    // When several children share a name, the last one found in hierarchy order is
                    // kept.
                    if (particles.ContainsKey(i + 1))
                    {
                        particles[i + 1] = t;
                    }
                    else
                    {
                        particles.Add(i + 1, t);
                    }
                    break;
                }
            }
        }
	}

    public void StartParticle(int i)
    {
        if (!particles.ContainsKey(i))
        {
            return;
        }
        Transform target = particles[i];
        target.gameObject.SetActive(true);
    }

    public void StopParticle(int i)
    {
        if (!particles.ContainsKey(i))
        {
            return;
        }
        Transform target = particles[i];
        target.gameObject.SetActive(false);
    }
}
