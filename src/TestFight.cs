/*
 * An empty MonoBehaviour whose Update checks for releases of the space and Tab keys but does
 * nothing with them.
 */
using UnityEngine;

public class TestFight : MonoBehaviour {
    public void Start()
    {
    }

    public void StartFight()
    {
    }

    public void Update()
    {
        if (Input.GetKeyUp("space"))
        {
        }
        if (Input.GetKeyUp(KeyCode.Tab))
        {
        }
    }
}
