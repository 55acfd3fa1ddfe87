/*
 * Blinks an effect at random intervals. It first turns on after one second and stays on for length
 * seconds. It then stays off for a random time between from and to before repeating. Objects on a
 * layer whose name starts with UI never start the cycle.
 */
using UnityEngine;

public class RandomEffect : MonoBehaviour {
	public Transform effectTr;
	public float from = 5;
	public float to = 10;
	public float length = 2;

    public AnimType aniType = AnimType.Other;
    public enum AnimType {
        UseParticle = 0,
        Other =1,
    }

	void Start() {
        string layerName = LayerMask.LayerToName(this.gameObject.layer);
        if (layerName.StartsWith("UI")) {
            return;
        }
		Invoke("ActiveEffect", 1); 
	}

    void ActiveEffect() {
        BuildingBase bb = this.GetComponent<BuildingBase>();
        // The effect shows only with a BuildingBase attached that is neither upgrading nor
        // dragging; otherwise the cycle continues with it off.
        this.CtrlEffect(bb != null && bb.State != BuildingState.Upgrading && !bb.IsDragging);
		Invoke("DeActiveEffect", length);
	}

	public void DeActiveEffect() {
        this.CtrlEffect(false);
		Invoke("ActiveEffect", Random.Range(from, to));
	}

    void CtrlEffect(bool active) {
        switch (aniType) {
            case AnimType.UseParticle:
                this.ActiveParticle(active);
            break;
            case AnimType.Other:
                this.ActiveGameObj(active);
            break;
        }
    }

    void ActiveParticle(bool active) {
		if (effectTr) {
			if (effectTr.particleSystem) {
				effectTr.particleSystem.enableEmission = active;
			}
			if (effectTr.particleEmitter) {
				effectTr.particleEmitter.emit = active;
			}
		}
    }

    void ActiveGameObj(bool active) {
        if (effectTr) {
            effectTr.gameObject.SetActive(active);
        }
    }
}
