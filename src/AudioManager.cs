/*
 * Plays game sound as child AudioSource objects of one scene manager. Each child is named by its
 * audio id, so later calls can find, re-volume and destroy it by that name. One-shot sounds are
 * destroyed through TimeManager when their clip ends, while looping background music stays until
 * Clear or StopAudioById removes it. QueueOnce keeps one queued cue sounding at a time,
 * PlayOnceLimited throttles repeats per id and across all ids, and the building and army helpers
 * remember the last source they started. A separate pool of unparented sources per id serves fight
 * sounds and is refilled as each clip finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static float bgVolume = 1.0f;	// 背景音乐音量
	public static float effectVolume = 1.0f;	// 特效音乐音量

	static AudioManager mInstance = null;

	/// <summary>
	/// The last source started by QueueOnce; the next queued cue stops it before starting its own.
	/// </summary>
	static AudioSource currentPlayingAudio = null;
	/// <summary>
	/// Ids of queued cues that are still sounding or were blocked by a missing clip; QueueOnce
	/// refuses ids found here.
	/// </summary>
	static List<string> queueAudioList = new List<string>();

	/// <summary>
	/// Id of the last sound from PlaySingleBuilding, kept so StopSingleBuilding can end it; empty
	/// means nothing to stop.
	/// </summary>
	static string singleBuildingAudioId = string.Empty;

	/// <summary>
	/// Compared with SelectArmy.SelectVersion to tell a new selection apart from repeat clicks on
	/// the same one.
	/// </summary>
	static int previousArmySelectVertion = -1;
	static AudioSource currentPlayingArmyAudio = null;

	#region	Initialization

	void Awake() {
		// CreateAudio2D parents every new source under this instance, so the play calls that use
		// it depend on Awake having run.
		mInstance = this;
	}	

	void Start() {
        bgVolume = ClientStore.GetBgAudioVolume();
        effectVolume = ClientStore.GetEffectAudioVolume();
        // Stored values act as on/off switches: any positive stored volume becomes 1, so 0.4 is
        // read back as 1 while 0 stays muted.
        if(bgVolume > 0) {
            bgVolume = 1;
        }

        if (effectVolume > 0) {
            effectVolume = 1;
        }
    }

    public static void SetBgAudioVolume(float val) {
        // Applies at once to existing children; the value stays in memory until SaveAudioVolume
        // writes it.
        bgVolume = val;
        RefreshAudioVolume();
    }

    public static void SetEffectAudioVolume(float val) {
        effectVolume = val;
        RefreshAudioVolume();
    }

    static void RefreshAudioVolume() {
        // Without an instance there are no child sources to update, so only the static value
        // changes.
        if (mInstance == null) {
            return;
        }
        AudioSource audio = null;
        // Every child is expected to carry an AudioSource, as CreateAudio2D gives each one.
        foreach (Transform t in mInstance.transform) {
            audio = t.GetComponent<AudioSource>();
            // Background and effect sources are told apart only by child name, against bgAudioIds
            // and the ids played through PlayForever.
            audio.volume = IsBgAudio(t.name) ? bgVolume : effectVolume;
        }
    }

    /// <summary>
    /// These ids, together with any id played through PlayForever, count as background music in
    /// RefreshAudioVolume.
    /// </summary>
    static string[] bgAudioIds = new string[]{"m143", "m144", "m145"};
    static List<string> foreverAudioIds = new List<string>();
    static bool IsBgAudio(string audioId) {
        if (foreverAudioIds.Contains(audioId)) {
            return true;
        }
        foreach (string id in bgAudioIds) {
            if (audioId == id) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Persists the in-memory volumes; when Start reads them back, any positive value becomes 1.
    /// </summary>
    public static void SaveAudioVolume() {
        ClientStore.SetBgAudioVolume(bgVolume);
        ClientStore.SetEffectAudioVolume(effectVolume);
    }

	public static AudioManager GetInstance() {
		return mInstance;
	}

	public static AudioClip GetAudioClip(string audioId) {
		// Loads the asset under "Audio/" plus the path looked up for the id; callers treat a null
		// clip as missing and log it.
		string audioPath = AudioInfo.GetAudioPath(audioId);
		AudioClip clip = (AudioClip)AssetManager.GetAsset("Audio/" + audioPath);
		return clip;
	}

	// create an independent audio resource
	static AudioSource CreateAudio2D(AudioClip clip, string audioId) {
        // The GameObject is named after the id because StopAudioById, Clear, OnDelQueueAudio and
        // IsBgAudio all match on that name; callers assign the clip.
        string name = audioId;
		GameObject dummyAudio = new GameObject(name);
		dummyAudio.transform.parent = mInstance.transform;
		return dummyAudio.AddComponent<AudioSource>();
	}

	static void OnDelAudio(object param) {
		GameObject a = (GameObject)param;
		// Unity's overloaded null check skips objects that Clear or StopAudioById already
		// destroyed before the timer fired.
		if (a != null) {
			DestroyImmediate(a);
		}
	}

	static void AddToPlayingTable(string audioId, AudioSource t) {
	}

	static void DelFromPlayingTable(string audioId, AudioSource t) {
	}

	public static AudioSource PlayOnce(string audioId) {
		AudioClip clip = GetAudioClip(audioId);
		if (clip == null) {
			UtilLog.LogError("no audioclip of id:" + audioId);
			return null;
		}

		AudioSource ret = CreateAudio2D(clip, audioId);
        ret.clip = clip;
		ret.loop = false;
        // Uses the effect volume even for ids that IsBgAudio counts as background.
        ret.volume = effectVolume;
		ret.Play();

		// The object is freed when one clip length has passed; stopping the source early does not
		// cancel this.
		float delayTime = clip.length;
		TimeManager.RunAfterTime(delayTime, OnDelAudio, ret.gameObject);

        return ret;
	}

	/// <summary>
	/// Duplicates are dropped while an id is still queued, and a new id cuts off the previous
	/// queued cue. The id leaves the list through OnDelQueueAudio when its clip ends, or through
	/// StopAudioById and Clear; a missing clip leaves its id in the list and blocks that cue.
	/// </summary>
	public static void QueueOnce(string audioId) {
		if (queueAudioList.Contains(audioId)) {
			return;
		}
		queueAudioList.Add(audioId);

		// The previous cue is only stopped; its object and list entry stay until its own scheduled
		// OnDelQueueAudio runs.
		if (currentPlayingAudio) {
			currentPlayingAudio.Stop();
		}

		AudioClip clip = GetAudioClip(audioId);
		if (clip == null) {
			UtilLog.LogError("no audioclip of id:" + audioId);
			return;
		}

		AudioSource ret = CreateAudio2D(clip, audioId);
		ret.clip = clip;
		ret.loop = false;
		ret.volume = effectVolume;
		ret.Play();

		float delayTime = clip.length;
		TimeManager.RunAfterTime(delayTime, OnDelQueueAudio, ret.gameObject);

		// Set only when a clip was found, so after a missing clip this still holds the earlier,
		// already stopped source.
		currentPlayingAudio = ret;
	}

	static void OnDelQueueAudio(object param) {
		GameObject ga = (GameObject)param;
		if (ga != null) {
            // The name equals the id because CreateAudio2D named it so.
            queueAudioList.Remove(ga.name);
			DestroyImmediate(ga);
		}
	}

	/// <summary>
	/// Last real-time play moment per id for PlayOnceLimited; this class never removes entries.
	/// </summary>
	static Dictionary<string, float> onceAudioLastPlayMap = new Dictionary<string, float>();

	static float GetOnceAudioLastPlayTime(string audioId) {
		float ret = 0;
		// TryGetValue leaves 0 for an unknown id, which reads as never played.
		onceAudioLastPlayMap.TryGetValue(audioId, out ret);
		return ret;
	}

	static float GetMinOnceAudioInterval() {
		return 0.3f;
	}

	// 播放短音效，限制短时间内不予重复播放
	public static void PlayOnceLimited(string audioId) {
		// 具体id的最小间隔 - 该类型audio的最小间隔

		float timeNow = Time.realtimeSinceStartup;
		float t = GetOnceAudioLastPlayTime(audioId);
		// Real time ignores time scale. An id last played at 10.0 is refused up to 10.3 inclusive
		// and allowed at 10.31. Unknown ids read as 0, so every id is also refused during the
		// first 0.3 seconds after startup.
		if (t + GetMinOnceAudioInterval() >= timeNow) {
			return;
		}

		// A second gate shared by all ids keeps any two limited sounds at least
		// MIN_ANY_ONE_SHOT_INTERVAL apart.
		if (anyOneShotLastPlayTime + MIN_ANY_ONE_SHOT_INTERVAL >= timeNow) {
			return;
		}

		// Times are recorded before PlayOnce, so a missing clip still starts both intervals.
		onceAudioLastPlayMap[audioId] = timeNow;
		anyOneShotLastPlayTime = timeNow;
		PlayOnce(audioId);
	}
    
    // 播放固定时间的音频
    public static AudioSource PlayWithTime(string audioId, float playTime) {
        AudioClip clip = GetAudioClip(audioId);
        AudioSource ret = CreateAudio2D(clip,audioId);
        ret.clip = clip;
        // Loops the clip so it sounds for the whole playTime, which can exceed the clip length;
        // the timer then destroys it.
        ret.loop = true;
        ret.volume = effectVolume;
        ret.Play();
        
        TimeManager.RunAfterTime(playTime, OnDelAudio, ret.gameObject);
        return ret;
    }

	public static AudioSource PlayForever(string audioId) {
		AudioClip clip = GetAudioClip(audioId);
		AudioSource ret = CreateAudio2D(clip, audioId);
		ret.clip = clip;
		ret.loop = true;
        ret.volume = bgVolume;
        // Registering the id makes RefreshAudioVolume treat it as background; nothing in this
        // class removes it from foreverAudioIds.
        if (!foreverAudioIds.Contains(audioId)) {
            foreverAudioIds.Add(audioId);
        }
		ret.Play();
        return ret;
	}
    
	/// <summary>
    /// 停止该声音
	/// </summary>
	/// <param name="audioId"></param>
	public static void StopAudioById(string audioId) {
		if (mInstance == null) {
			return;
		}

		// Collects matches first and then destroys every child with the id, so several copies of
		// one sound all stop.
		List<Transform> tempList = new List<Transform>();
		foreach (Transform t in mInstance.transform) {
            if (audioId == t.name) {
				tempList.Add(t);
			}
		}

		foreach (Transform t in tempList) {
			// Removing the id lets QueueOnce accept it again.
			queueAudioList.Remove(t.name);
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// 停止所有播放的声音
	/// </summary>
	public static void Clear() {
		if (mInstance == null) {
			return;
		}

		// Destroy is deferred, so children stay enumerable this frame. The ids of destroyed
		// children leave the queue list; currentPlayingAudio is not reset here.
		foreach (Transform t in mInstance.transform) {
			queueAudioList.Remove(t.name);
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// 初始化，跳转场景的时候调用
	/// </summary>
	public static void Init() {
		// 停止所有播放的声音
		Clear();
	}

	#endregion

	#region The Wrappers

	// 播放一级界面按钮音效
	public static void PlayFirstLevelBtnAudio() {
		PlayOnce ("m151");
	}

	// 播放二级界面按钮音效
	public static void PlaySecondLevelBtnAudio() {
		PlayOnce ("m152");
	}

    public static void PlaySingleBuilding(string audioId) {
        // Does not stop an earlier building sound; only the remembered id is replaced.
        PlayOnce(audioId);
        singleBuildingAudioId = audioId;
    }

    public static void PlaySingleAndStopForwardBuilding(string audioId) {
        StopSingleBuilding();
        PlaySingleBuilding(audioId);
    }

    public static void StopSingleBuilding() {
        if(!string.IsNullOrEmpty(singleBuildingAudioId)) {
            // Stops by name, so any other source with the same id, such as one from PlayOnce, is
            // destroyed too.
            StopAudioById(singleBuildingAudioId);
            singleBuildingAudioId = string.Empty;
        }
    }

    public static void PlaySelectBuilding(string buildingId) {
        StopSingleBuilding();
        string clickId = BuildingInfo.GetClickAudioId(buildingId);
        AudioManager.PlaySingleBuilding(clickId);
    }

    public static void PlayMoveBuilding(string buildingId) {
        StopSingleBuilding();
        AudioManager.PlaySingleBuilding("m148");
    }

    // 播放登陆界面背景音乐
    public static void PlayLoginBg() {
		// Clear runs first so the previous scene's music and sounds don't overlap the new loop.
		Clear();
		PlayForever ("m144");
	}

	// 播放主场景背景音乐
	public static void PlayMainSceneBg() {
		Clear();
		PlayForever ("m143");
	}

    // 播放战斗场景背景音乐
	public static void PlayFightSceneBg(string audioId = "") {
		Clear();
        // An empty id, the default, falls back to m145.
        if (audioId.Length > 0) {
            PlayForever(audioId);
        }
        else {
            PlayForever("m145");
        }
        
    }

    // 播放外部访问城堡场景背景音乐
    public static void PlayVisitSceneBg() {
        Clear();
        PlayForever("m185");
    }

    //建筑拖出
    public static void PlayRollInAudio() {
		QueueOnce("m165");
	}

	//建筑拖入
	public static void PlayRollInEndAudio() {
		QueueOnce("m166");
	}

	//建筑点击拖出
	public static void PlayRollOutAudio() {
		QueueOnce("m167");
	}

	//签到领取警告
	public static void PlayWarningAudio() {
		QueueOnce("m155");
	}

	//矿石不足
	public static void PlayLessMineralAudio() {
		QueueOnce("m158");
	}

	//气矿不足
	public static void PlayLessGasAudio() {
		QueueOnce("m159");
	}

	//暗物质不足
	public static void PalyLessDarkMatterAudio() {
		QueueOnce("m157");
	}

	//人口不足
	public static void PlayLessPopulationAudio() {
		QueueOnce("m161");
	}

	//不可到达
	public static void PlayCannotReachAudio() {
		QueueOnce("m154");
	}

	//取消队列
	public static void PlayCancelCreateAudio() {
		QueueOnce("m160");
	}

	//解锁成功or研发完毕
	public static void PlayRearchOrUnlockFinishAudio() {
		QueueOnce("m168");
	}

	//新战报
	public static void PlayNewFightEmailAudio() {
		PlayOnce("m153");
	}

	//训练完成
	public static void PlaySoldierTrainFinishAudio(string soldierType) {
        string audioId = SoldierBuildInfo.GetFinishTrainAudio(soldierType);
		QueueOnce(audioId);
	}

	//聊天窗打字音效
	public static void PlayTypeWriter() {
		PlayOnce ("m186");
	}  

	// 播放部队选中点击音效
	public static void PlayArmyOrderAudio(Soldier soldier) {
		if(soldier == null || soldier.OrderAudios.Count == 0) {
			return;
		}

		// Integer Random.Range excludes the upper bound, so the index runs from 0 to Count - 1.
		int index = UnityEngine.Random.Range(0, soldier.OrderAudios.Count);
		string audioId = soldier.OrderAudios[index];
		// A changed version means a new selection: the voice in progress is stopped and a fresh
		// random one starts.
		if (previousArmySelectVertion != SelectArmy.SelectVersion) {
			previousArmySelectVertion = SelectArmy.SelectVersion;
			if (currentPlayingArmyAudio != null) {
				currentPlayingArmyAudio.Stop();
			}

			currentPlayingArmyAudio = AudioManager.PlayOnce(audioId);
		} else {
			// Within one selection a new voice starts only after the last one is gone. PlayOnce
			// destroys it after its clip length, and Unity's null comparison then reads it as
			// null; a missing clip also leaves null.
			if (currentPlayingArmyAudio != null)
				return;

			currentPlayingArmyAudio = PlayOnce(audioId);
		}
	}

	#endregion
	#region  
    /// <summary>
    /// Per-id cap for AddFightAudioCache, which adds at most one source per call, so five calls
    /// reach five sources.
    /// </summary>
    static int maxAudios = 5;
    static Dictionary<string, Queue<AudioSource>> fightAudioCache = new Dictionary<string, Queue<AudioSource>>();
    public static void InitFightAudioForSoldier(string soldierType) {
        string id = UtilString.GetIdFromTypeLevel(soldierType, 1);
        string audioId = ArmyNatureInfo.GetShotAudioId(id);
        AddFightAudioCache(audioId);

        string dyingAudio = ArmyNatureInfo.GetString(id, "DieAudio");
        AddFightAudioCache(dyingAudio);
    }

    public static void InitFightAudioForBuilding(string buildType) {
        //建筑攻击动作音效
        string id = UtilString.GetIdFromTypeLevel(buildType, 1);
        string shotAudioId = FightBuildingDataInfo.GetString(id, "ShotAudio");
        AddFightAudioCache(shotAudioId);

        //击中建筑音效
        string hitAudioId = FightBuildingDataInfo.GetHitAudio(id);
        AddFightAudioCache(hitAudioId);

        //建筑被击中
        string audioId = FightBuildingDataInfo.GetString(id, "DamageAudio");
        AddFightAudioCache(audioId);
    }

    static void AddFightAudioCache(string audioId) {
        // Empty ids from the data tables are skipped.
        if (!string.IsNullOrEmpty(audioId)) {
            if (!fightAudioCache.ContainsKey(audioId)) {
                fightAudioCache.Add(audioId, new Queue<AudioSource>());
            }
            if (fightAudioCache.ContainsKey(audioId) && fightAudioCache[audioId].Count < maxAudios) {
                AddSingleFightAudioCache(audioId);
            }
        }
    }

    static void AddSingleFightAudioCache(string audioId) {
        AudioClip clip = GetAudioClip(audioId);
        if (clip == null) {
            UtilLog.LogError("no audioclip of id:" + audioId);
            return;
        }
        // Pool sources are not parented under the manager, so Clear and RefreshAudioVolume don't
        // reach them; their volume is fixed here at creation.
        GameObject ag = new GameObject(audioId);
        AudioSource asa = ag.AddComponent<AudioSource>();
        asa.clip = clip;
        asa.loop = false;
        asa.volume = effectVolume;
        asa.Stop();
        fightAudioCache[audioId].Enqueue(asa);
    }

    public static void PlayFightAudio(string audioId) {
        // An id that was not preloaded gets a one-source queue on first use.
        if (!fightAudioCache.ContainsKey(audioId)) {
            fightAudioCache.Add(audioId, new Queue<AudioSource>());
            AddSingleFightAudioCache(audioId);
        } 
        // When every source for the id is busy, or its clip is missing, the sound is dropped.
        if (fightAudioCache[audioId].Count == 0) {
            return;
        }

        AudioSource a = fightAudioCache[audioId].Dequeue();
        a.Play();

        float delayTime = a.clip.length;
        TimeManager.RunAfterTime(delayTime, OnRecycleAudio, a);
    }

    public static void CleanFightAudio() {
        // Only idle sources sit in the queues; playing ones are destroyed by OnRecycleAudio
        // because their id is no longer a key.
        foreach (KeyValuePair<string, Queue<AudioSource>> kvp in fightAudioCache) {
            foreach (AudioSource ast in kvp.Value) {
                if (ast != null) {
                    Destroy(ast.gameObject);
                }
            }
            kvp.Value.Clear();
        }
        fightAudioCache.Clear();
        fightAudioCache = new Dictionary<string, Queue<AudioSource>>();
    }

    static void OnRecycleAudio(object param) {
        AudioSource a = (AudioSource)param;
        a.Stop();

        // The object name is the id. Sources are destroyed instead of requeued after
        // CleanFightAudio or when no fight controller exists.
        if (fightAudioCache.Count == 0 || !fightAudioCache.ContainsKey(a.name) || FightCtrl.instance == null) {
            Destroy(a.gameObject);
            return;
        }

        fightAudioCache[a.name].Enqueue(a);
    }

    /// <summary>
    /// Minimum gap in seconds between any two PlayOnceLimited sounds, whatever their ids.
    /// </summary>
    static float MIN_ANY_ONE_SHOT_INTERVAL = 0.04f;

	static float anyOneShotLastPlayTime = 0;
	#endregion
}
