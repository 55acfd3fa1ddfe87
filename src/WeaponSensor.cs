using UnityEngine;

public class WeaponSensor : MonoBehaviour {
    public Weapon weapon;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Units entering the trigger range are handed to the weapon; a sensor without a weapon ignores
    /// them.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (weapon == null) {
            return;
        }
        weapon.OnColliderEnter(col);
    }

    public void OnTriggerExit(Collider col)
    {
        if (weapon == null) {
            return;
        }
        weapon.OnColliderExit(col);
    }

}
