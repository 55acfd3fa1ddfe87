/*
 * Tap target for the fight guide. It sits at a given local position, scales its ring particle to
 * the given radius, and listens for taps only while enabled. A tap that lands within the radius
 * reports to FightGuide and destroys the area.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FightGuideClickArea : MonoBehaviour
{
    private float _size;
    public void SetProperties(Vector3 pos, float size)
    {
        _size = size;
        transform.localPosition = pos;
        float baseSize = transform.Find("Particle_01_(ring_067)").GetComponent<ParticleSystem>().startSize;
        // The scale is relative to 8: size 8 keeps the prefab's start size, and size 4 halves it.
        transform.Find("Particle_01_(ring_067)").GetComponent<ParticleSystem>().startSize = baseSize * size / 8;
    }
    bool OnTap(System.Object param)
    {
        List<System.Object> list = (List<System.Object>)param;
        FingerManager.GestureType type = (FingerManager.GestureType)list[0];
        // Taps whose eyesight point is farther than _size from the area are ignored and leave it
        // in place.
        if (Vector3.Distance(MainCamera.Instance.GetEyesightPos((Vector2)list[1]), transform.localPosition) > _size)
        {
            return true;
        }
        FightGuide.OnClickAreaClicked();
        if (transform != null)
        {
            GameObject.Destroy(transform.gameObject);
        }
        return true;
    }
    void OnEnable()
    {
        // Registration is paired with OnDisable, so a disabled or destroyed area stops receiving
        // taps.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, FingerManager.GestureAction.Default, OnTap);
    }
    void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, FingerManager.GestureAction.Default);
    }
}
