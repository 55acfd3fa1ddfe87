/*
 * A MonoBehaviour component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
	void Start ()
    {
	}
	
	void Update ()
    {
	}
}
