/*
 * Copies Target's local position onto this object every frame; Target must be set.
 */
using UnityEngine;

public class SyncPosition : MonoBehaviour
{
    #region Public Fields

    public GameObject Target;

    #endregion Public Fields

    #region Private Methods

    private void Update()
    {
        transform.localPosition = Target.transform.localPosition;
    }

    #endregion Private Methods
}
