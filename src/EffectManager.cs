/*
 * Spawns visual effects by effect id, taking prefab paths and play times from EffectInfo. Some
 * calls create fresh instances that are destroyed after a play time; others draw on a per-id pool
 * used during fights. The Init methods preload the level-1 fight effects of a building or soldier
 * type. PlayFightEffect takes an instance from the pool, creating one when the queue is empty,
 * places it without a parent and returns it after its play time. CleanFightEffects empties the
 * pool, and instances that come back afterwards, or while no fight controller exists, are
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour {

	private static EffectManager mInstance = null;

	/// <summary>
	/// Cap for AddFightEffectCache, which adds one instance per call; on-demand creation in
	/// PlayFightEffectWithTime doesn't check it.
	/// </summary>
	static int maxEffects = 20;

    static Dictionary<string,Queue<Transform>> fightEffectCache = new Dictionary<string,Queue<Transform>>();

	// 在每个场景设置一个空GO，保存所有可能播放的特效，防止频繁加载

	#region	Initialization

	void Awake() {
		mInstance = this;
	}

    public static EffectManager GetInstance() {
		return mInstance;
	}

	public static GameObject GetEffectPrefab(string effectId) {
		string path = EffectInfo.GetPath(effectId);
		if (string.IsNullOrEmpty(path)) {
			UtilLog.LogWarning("no effect path:" + effectId);
			return null;
		}
		
		return (GameObject)AssetManager.GetAsset(path);
	}

	static void OnDelEffect(object param) {
		GameObject go = (GameObject)param;
		if (go == null) {
			return;
		}

		DestroyImmediate(go);
	}

	public static GameObject PlayWithTime(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, float playTime, bool dontDestroyWithParent = false) {
        GameObject ePrefab = GetEffectPrefab(effectId);
		if (ePrefab == null) {
			UtilLog.LogException("no effect:" + effectId);
			return null;
		}

		// Spawns at the parent's position when there is one, otherwise at pos; assigning the
		// parent keeps that world position.
		GameObject effectGo = (GameObject)GameObject.Instantiate(ePrefab, parent == null ? pos : parent.position, rot);
		Transform effectTransform = effectGo.transform;
		effectTransform.parent = parent;
		// Rotation and scale are set after parenting, so they are relative to the parent.
		effectTransform.localRotation = rot;
		effectTransform.localScale = scale;

		// The instance already exists here, so a negative time destroys it and returns null.
		if (playTime < 0) {
			UtilLog.LogError("bad play time of effect:" + effectId);
			Destroy(effectGo);
			return null;
		}

		if (dontDestroyWithParent) {
			// Detaching after placement keeps the world pose but lets the effect outlive its
			// parent; the timed destroy still runs.
			effectTransform.parent = null;
		}

		TimeManager.RunAfterTime(playTime, OnDelEffect, effectGo);

		return effectGo;
	}

	public static GameObject PlayParticleWithTime(string effectId, Transform parent, Vector3 pos, Quaternion rot, float startSizeScale, float playTime, bool dontDestroyWithParent = false) {
		GameObject ePrefab = GetEffectPrefab(effectId);
		if (ePrefab == null) {
			UtilLog.LogException("no effect:" + effectId);
			return null;
		}

		GameObject effectGo = (GameObject)GameObject.Instantiate(ePrefab, parent == null ? pos : parent.position, rot);
		Transform effectTransform = effectGo.transform;
		effectTransform.parent = parent;
		effectTransform.localRotation = rot;
		effectTransform.localScale = Vector3.one;

		// Example: a startSizeScale of 2 turns a start size of 0.5 into 1 in every particle system
		// below the root, while the transform scale stays one.
		ParticleSystem[] particles = effectGo.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0;i < particles.Length;i++) {
			particles[i].startSize = particles[i].startSize * startSizeScale;
		}

		if (playTime < 0) {
			UtilLog.LogError("bad play time of effect:" + effectId);
			Destroy(effectGo);
			return null;
		}

		if (dontDestroyWithParent) {
			effectTransform.parent = null;
		}
		TimeManager.RunAfterTime(playTime, OnDelEffect, effectGo);

		return effectGo;
	}
    
    public static GameObject Play(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, bool dontDistroyWithParent = false) {
        float playTime = EffectInfo.GetPlayTime(effectId);
        return PlayWithTime(effectId, parent, pos, rot, scale, playTime, dontDistroyWithParent);
	}

	public static GameObject PlayParticle(string effectId, Transform parent, Vector3 pos, Quaternion rot, float startSizeScale, bool dontDistroyWithParent = false) {
		float playTime = EffectInfo.GetPlayTime(effectId);
		return PlayParticleWithTime(effectId, parent, pos, rot, startSizeScale, playTime, dontDistroyWithParent);
	}

    public static void InitFightEffectsForBuilding(string buildType) {
        string id = UtilString.GetIdFromTypeLevel(buildType, 1);
        string shotEffectId = FightBuildingDataInfo.GetShotEffectId(id);
        AddFightEffectCache(shotEffectId);

        //fe_gunshot
        string e003 = "e003";
        // Every building also preloads e003, whatever its own shot effect.
        AddFightEffectCache(e003);

        string hitEffectId = HitDataInfo.GetHitEffectId(buildType);

        AddFightEffectCache(hitEffectId);
    }

    public static void InitFightEffectsForSoldier(string soldierType) {
        string id = UtilString.GetIdFromTypeLevel(soldierType, 1);
        string shotEffectId = ArmyNatureInfo.GetShotEffectId(id);
        AddFightEffectCache(shotEffectId);

        string dyingEffectId = ArmyNatureInfo.GetString(id, "DieEffect");
        AddFightEffectCache(dyingEffectId);

        string hitEffectId = HitDataInfo.GetHitEffectId(soldierType);
        AddFightEffectCache(hitEffectId);
    }

    public static void CleanFightEffects() {
        // Only idle instances are queued; active ones are destroyed when they come back because
        // their id is no longer a key.
        foreach (KeyValuePair<string, Queue<Transform>> kvp in fightEffectCache) {
            foreach (Transform tr in kvp.Value) {
                if (tr != null) {
                    Destroy(tr.gameObject);
                }
            }
            kvp.Value.Clear();
        }
        fightEffectCache.Clear();
        fightEffectCache = new Dictionary<string, Queue<Transform>>();
    }

    public static void PlayFightEffect(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, bool dontDistroyWithParent = false) {
        float playTime = EffectInfo.GetPlayTime(effectId);
        PlayFightEffectWithTime(effectId, parent,pos,rot,scale,playTime,dontDistroyWithParent);
    }

    private static void PlayFightEffectWithTime(string effectId, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, float playTime, bool dontDestroyWithParent = false) {
        if (!fightEffectCache.ContainsKey(effectId)) {
            fightEffectCache.Add(effectId, new Queue<Transform>());
        }
        // The pool grows by one whenever it runs dry; if the prefab is missing it stays empty and
        // the call returns.
        if(fightEffectCache[effectId].Count == 0) {
            AddSingleFightEffectCache(effectId);
        }

        if (playTime < 0 || fightEffectCache[effectId].Count == 0) {
            return;
        }

        Transform trans = fightEffectCache[effectId].Dequeue();

        trans.position = parent == null ? pos : parent.position;
        // Parenting briefly makes rot and scale relative to the parent; unparenting keeps that
        // world pose, so the effect doesn't follow the parent.
        trans.parent = parent;
        trans.localRotation = rot;
        trans.localScale = scale;

        trans.parent = null;
        trans.gameObject.SetActive(true);

        // The id travels with the transform because pooled instances keep Instantiate's clone
        // name, not the id.
        TimeManager.RunAfterTime(playTime, OnRecycleEffect, new System.Collections.ArrayList(){trans, effectId});
    }

    static void OnRecycleEffect(object param) {
        Transform trans = (Transform)((System.Collections.ArrayList)param)[0];
        string id = ((System.Collections.ArrayList)param)[1].ToString();
        trans.gameObject.SetActive(false);
        // Destroyed instead of requeued after CleanFightEffects or when the fight controller is
        // gone.
        if(fightEffectCache.Count == 0 || !fightEffectCache.ContainsKey(id) || FightCtrl.instance == null) {
            Destroy(trans.gameObject);
            return;
        }

        fightEffectCache[id].Enqueue(trans);
    }

    static void AddFightEffectCache(string effectId) {
        if (!string.IsNullOrEmpty(effectId)) {
            if (!fightEffectCache.ContainsKey(effectId)) {
                fightEffectCache.Add(effectId, new Queue<Transform>());
            }

            if (fightEffectCache.ContainsKey(effectId) && fightEffectCache[effectId].Count < maxEffects) {
                AddSingleFightEffectCache(effectId);
            }
        }
    }

    static void AddSingleFightEffectCache(string effectId) {
        GameObject ePrefab = GetEffectPrefab(effectId);
        if (ePrefab == null) {
            UtilLog.LogWarning(string.Format("{0} - {1}",effectId, EffectInfo.GetPath(effectId)));
            return;
        }

        // Parked far off-screen and inactive until dequeued.
        GameObject effectGo = (GameObject)GameObject.Instantiate(ePrefab, new Vector3(-1000,-1000,-1000), Quaternion.identity);
        effectGo.SetActive(false);
        fightEffectCache[effectId].Enqueue(effectGo.transform);
    }
	#endregion
}
