/*
 * Records a battle as per-entity keyframe lists, uploads them as a protobuf blob, and later
 * downloads such a blob and plays it back by spawning replay buildings and soldiers. Recording
 * starts with StartRecord, which resets all static buffers and seeds a first frame for every
 * existing building and soldier. AddKeyFrame then appends timestamped frames keyed by ReplayId.
 * StopRecord packs the buffers into a ReplayClip1 and hands the serialized bytes to the
 * PostToServer coroutine, which resets the buffers through PostProcessStopRecord. For playback,
 * StartReplay builds the UI and starts GetReplay; the clip it downloads goes to StartPlayBack1,
 * and Update then advances RunTime and spawns soldiers as their deploy times pass, until
 * OnPlayBackEnd tears everything down. All state is static, and coroutines run on the instance set
 * in Awake, so StartRecord, StartReplay and TryResend return early until one exists.
 */
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading;
using ProtoBuf;

public class ReplayManager : MonoBehaviour
{
    public static string vid = string.Empty;
    /// <summary>
    /// Gates AddKeyFrame and StopRecord. Only StartRecord sets it true; it goes false after
    /// StopRecordInternal finishes or throws.
    /// </summary>
    private static bool isRecording = false;
    /// <summary>
    /// Time.realtimeSinceStartup when recording began. Keyframe times and the clip Length are
    /// offsets from it, so they are in real seconds and ignore Time.timeScale.
    /// </summary>
    private static float globalStartTime;
    private static int stateFrameCount;
    private static float lastStateFrameTime;

    /// <summary>
    /// These lists use the older ReplayClip layout and are what SyncEveryFiveSec snapshots to the
    /// local file.
    /// </summary>
    static List<BuildInitState> buildings;
    static List<SoldierState> defSoldiers;
    static List<Frame> frames;
    static ReplayClip savedClip;
    static byte[] serializedBytes;

    static List<int> addedSoldiers;
    static Dictionary<int, int> soldierIndexedKeyFrame;
    static Dictionary<int, Vector3> soldierCachedPos;
    static Dictionary<int, ReplayState> soldierCachedState;

    /// <summary>
    /// Per soldier ReplayId, the frames in time order. The first entry holds the full description
    /// (type, side, hp, level); later entries carry only time, position, state and target.
    /// </summary>
    static Dictionary<int, List<SoldierFrame>> soldierFrames;
    /// <summary>
    /// Per building ReplayId. The first frame holds Pos, Type and Level and keeps the default Time
    /// of 0; later frames carry only time, state and target.
    /// </summary>
    static Dictionary<int, List<BuildingFrame>> buildingFrames;
    /// <summary>
    /// Stores -1 for soldiers present when recording began, otherwise the record time of the
    /// soldier's first keyframe. A soldier counts as newly deployed when its id is missing from
    /// this map.
    /// </summary>
    static Dictionary<int, float> soldierDeployTime;

    public static bool IsStarted
    {
        get { return isRecording; }
    }

    /// <summary>
    /// Callers must invoke this before any AddKeyFrame, because every buffer it creates is
    /// dereferenced later without null checks.
    /// </summary>
    public static void StartRecord()
    {
        // StopRecordInternal later starts the upload coroutine on this instance, so recording is
        // not started without it.
        if(!instance)
        {
            return;
        }

        // The time base and the flag are set before the buffers are created, so every frame
        // appended from now on measures from this moment.
        globalStartTime = Time.realtimeSinceStartup;
        stateFrameCount = 0;
        isRecording = true;
        lastStateFrameTime = 0;

        // New collections replace the old ones, so any data from a previous recording is dropped,
        // not merged.
        frames = new List<Frame>();
        buildings = new List<BuildInitState>();
        defSoldiers = new List<SoldierState>();

        addedSoldiers = new List<int>();
        soldierIndexedKeyFrame = new Dictionary<int, int>();
        soldierCachedPos = new Dictionary<int, Vector3>();
        soldierCachedState = new Dictionary<int, ReplayState>();

        soldierFrames = new Dictionary<int, List<SoldierFrame>>();
        buildingFrames = new Dictionary<int, List<BuildingFrame>>();
        soldierDeployTime = new Dictionary<int, float>();

        // The Values are copied into new lists before iterating. Dictionary.Add throws on a
        // repeated ReplayId, so ids must be unique within a battle.
        SetInitBuildings(new List<FightBuilding>(FightCtrl.instance.fightLogic.AllBuildings.Values));
        SetInitSoldiers(new List<Soldier>(FightCtrl.instance.fightLogic.AllSoldiers.Values));
    }

    /// <summary>
    /// Seeds each soldier already on the field with one full frame and deploy time -1, which
    /// InitPlayBack1 reads as "spawn at the start". Side here is the raw side value, with no
    /// help-soldier mapping.
    /// </summary>
    static void SetInitSoldiers(List<Soldier> soldiers)
    {
        foreach(Soldier s in soldiers)
        {
            soldierFrames.Add(s.ReplayId, new List<SoldierFrame>
                {
                    new SoldierFrame
                    {
                        // Time -1 places this frame before any live keyframe, which always has
                        // time 0 or more.
                        Time = -1,
                        Pos = new[] { s.transform.position.x, s.transform.position.z },
                        Type = s.Type,
                        Side = (byte)s.side,
                        MaxHp = s.MaxHp,
                        Hp = s.Hp,
                        Level = s.Level,
                        State = (byte)s.ReplayState,
                        Target = null
                    }
                });
            soldierDeployTime.Add(s.ReplayId, -1);
        }
    }

    /// <summary>
    /// Stores the full x, y, z position, while soldier frames keep only x and z. Time is left at
    /// its default of 0.
    /// </summary>
    public static void SetInitBuildings(List<FightBuilding> builds)
    {
        foreach(FightBuilding b in builds)
        {
            buildingFrames.Add(b.ReplayId, new List<BuildingFrame>
                {
                    new BuildingFrame
                    {
                        Pos = new[] {b.transform.position.x,b.transform.position.y,b.transform.position.z },
                        Type = b.BldType,
                        Level = b.Level
                    }
                });
        }
    }

    /// <summary>
    /// One call can report a building change, a soldier change, or both; when both are null nothing
    /// happens. Exceptions are logged, not rethrown, so a recording failure does not reach the
    /// calling battle code.
    /// </summary>
    public static void AddKeyFrame(FightBuilding stateChangedBuilding, Soldier actionChangedSoldier)
    {
        if(!isRecording)
        {
            return;
        }

        if(stateChangedBuilding == null && actionChangedSoldier == null)
        {
            return;
        }

        try
        {
            AddKeyFrameInternal(stateChangedBuilding, actionChangedSoldier);
        }
        catch(Exception e)
        {
            UtilLog.LogException(e.ToString());
        }
    }

    /// <summary>
    /// Both branches stamp their frames with the same time value.
    /// </summary>
    static void AddKeyFrameInternal(FightBuilding stateChangedBuilding, Soldier actionChangedSoldier)
    {
        // Example: recording started at 100.0 and now is 103.25, so the frame time is 3.25.
        float time = Time.realtimeSinceStartup - globalStartTime;
        // A building that was not seeded by StartRecord or SetInitBuildings has no list, and its
        // changes are silently ignored.
        if(stateChangedBuilding != null && buildingFrames.ContainsKey(stateChangedBuilding.ReplayId))
        {
            buildingFrames[stateChangedBuilding.ReplayId].Add(new BuildingFrame
                {
                    Time = time,
                    State = (byte)stateChangedBuilding.ReplayState,
                    Target = stateChangedBuilding.Target == null ? null : (int?)stateChangedBuilding.Target.ReplayId
                });
        }


        if(actionChangedSoldier != null)
        {
            // The first report for an unknown soldier writes a full description frame and records
            // the current time as its deploy time. Playback spawns it once RunTime reaches that
            // time.
            if(!soldierDeployTime.ContainsKey(actionChangedSoldier.ReplayId))
            {
                soldierDeployTime.Add(actionChangedSoldier.ReplayId, time);
                soldierFrames.Add(actionChangedSoldier.ReplayId, new List<SoldierFrame>
                    {
                        new SoldierFrame
                        {
                            Time = time,
                            Pos = new[] { actionChangedSoldier.transform.position.x, actionChangedSoldier.transform.position.z },
                            Type = actionChangedSoldier.Type,
                            Side = actionChangedSoldier.isHelpSoldier?(byte)2:(byte)actionChangedSoldier.side,
                            MaxHp = actionChangedSoldier.MaxHp,
                            Hp = actionChangedSoldier.Hp,
                            Level = actionChangedSoldier.Level,
                            State = (byte)actionChangedSoldier.ReplayState,
                            Target = null
                        }
                    });
            }
            else
            {
                // Only x and z are kept. Playback takes the height from the spawned object.
                float[] pos = new[] { actionChangedSoldier.transform.position.x, actionChangedSoldier.transform.position.z };
                SoldierFrame sf = null;
                // A death frame stores only time, position and the Dead state, with no target.
                if(actionChangedSoldier.ReplayState == ReplayState.Dead)
                {
                    sf = new SoldierFrame
                    {
                        Time = time,
                        Pos = pos,
                        State = (byte)ReplayState.Dead
                    };
                }          
                else
                {
                    // The target id is recorded only while the soldier is Attacking. In any other
                    // state Target stays null even if the soldier holds a target.
                    int? target = actionChangedSoldier.target == null ? null : (int?)actionChangedSoldier.target.ReplayId;
                    sf = new SoldierFrame
                    {
                        Time = time,
                        Pos = pos,
                        State = (byte)actionChangedSoldier.ReplayState,
                        Target = actionChangedSoldier.ReplayState == ReplayState.Attacking ? target : null
                    };
                }                
                soldierFrames[actionChangedSoldier.ReplayId].Add(sf);
            }
        }
    }

    /// <summary>
    /// When not recording this is a no-op, so a repeated call cannot upload twice.
    /// </summary>
    public static void StopRecord()
    {
        if(!isRecording)
        {
            return;
        }

        try
        {
            StopRecordInternal();
        }
        catch(Exception e)
        {
            // Clearing the flag stops further AddKeyFrame calls. The partial buffers stay in place
            // until the next StartRecord or PostProcessStopRecord.
            isRecording = false;
            UtilLog.LogException(e.ToString());
        }
    }

    static void StopRecordInternal()
    {
        // The clip length is measured the same way as frame times. Example: a start at 100.0 and a
        // stop at 190.0 gives a length of 90.
        float length = Time.realtimeSinceStartup - globalStartTime;
        // The clip refers to the live dictionaries; they are replaced by PostProcessStopRecord,
        // not mutated, after the upload.
        ReplayClip1 _savedClip = new ReplayClip1
        {
            Buildings = buildingFrames,
            SoldierDeployTime = soldierDeployTime,
            Soldiers = soldierFrames, 
            Length = length
        };
        UtilLog.LogWarning("Length is " + length);
        // The bytes are kept in a static field until PostToServer completes and nulls it.
        serializedBytes = UtilProtobuf.Serialize<ReplayClip1>(_savedClip);
        UtilLog.LogWarning("Byte size is " + serializedBytes.Length);
        // The battle id doubles as the replay id on the server, and GetReplay later downloads by
        // the same id.
        instance.StartCoroutine(instance.PostToServer(serializedBytes, FightCtrl.instance.fightLogic.battleId));
        // The flag is cleared only after serialization and the coroutine start succeed. On failure
        // the catch in StopRecord clears it instead.
        isRecording = false;
    }

    /// <summary>
    /// PostToServer calls this once the request finishes, whether or not it succeeded. It swaps
    /// every buffer for an empty one and leaves isRecording untouched.
    /// </summary>
    public static void PostProcessStopRecord()
    {
        globalStartTime = Time.realtimeSinceStartup;
        stateFrameCount = 0;
        lastStateFrameTime = 0;

        frames = new List<Frame>();
        buildings = new List<BuildInitState>();
        defSoldiers = new List<SoldierState>();

        addedSoldiers = new List<int>();
        soldierIndexedKeyFrame = new Dictionary<int, int>();
        soldierCachedPos = new Dictionary<int, Vector3>();
        soldierCachedState = new Dictionary<int, ReplayState>();

        soldierFrames = new Dictionary<int, List<SoldierFrame>>();
        buildingFrames = new Dictionary<int, List<BuildingFrame>>();
        soldierDeployTime = new Dictionary<int, float>();
    }

    /// <summary>
    /// True while no playback is running, and StartReplay refuses to start otherwise. The playback
    /// setup methods set it false, and OnPlayBackEnd sets it back to true as its last step.
    /// </summary>
    static bool isPlayBackEnded = true;
    /// <summary>
    /// Set when a download begins and cleared by StartPlayBack, StartPlayBack1 and OnPlayBackEnd.
    /// GetReplay drops a finished download if this was cleared in the meantime.
    /// </summary>
    static bool isWaitingDownload;

    public static void StartReplay(string battleId)
    {
        if(instance == null)
        {
            return;
        }

        if(!isPlayBackEnded)
        {
            return;
        }
        // The panel exists before the download starts, so playback setup can call HideLoading on
        // it and GetReplay can destroy it if something fails.
        InitUi();
        isWaitingDownload = true;
        instance.StartCoroutine(instance.GetReplay(battleId));
    }

    /// <summary>
    /// Loads a clip in the older ReplayClip layout. Any setup exception shows the red error tip, is
    /// logged, and triggers ResetOnException, which ends playback one frame later.
    /// </summary>
    public static void StartPlayBack(ReplayClip clip)
    {
        isWaitingDownload = false;
        sourceClip = clip;
        try
        {
            StartPlayBackInternal();
        }
        catch(Exception e)
        {
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            UtilLog.LogException(e.ToString());
            if(instance != null)
            {
                instance.StartCoroutine(instance.ResetOnException());
            }
        }
    }

    /// <summary>
    /// This is the entry point GetReplay uses for downloaded clips, with the same error handling as
    /// StartPlayBack.
    /// </summary>
    public static void StartPlayBack1(ReplayClip1 clip)
    {
        isWaitingDownload = false;
        sourceClip1 = clip;
        try
        {
            StartPlayBackInternal1();
        }
        catch(Exception e)
        {
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            UtilLog.LogException(e.ToString());
            if(instance != null)
            {
                instance.StartCoroutine(instance.ResetOnException());
            }
        }
    }

    static ReplayClip sourceClip;
    static ReplayClip1 sourceClip1;
    /// <summary>
    /// Spawned replay buildings, keyed by the ReplayId recorded in the clip. Playback targets are
    /// resolved through these maps.
    /// </summary>
    public static Dictionary<int, ReplayBuilding> playbackBuildings;
    public static Dictionary<int, ReplaySoldier> playbackSoldiers;
    static bool isPlayingBack;
    static float startTime;
    static float runTime;
    /// <summary>
    /// Elapsed playback seconds, advanced by Time.deltaTime, so a larger Time.timeScale from
    /// SpeedUp makes it grow faster.
    /// </summary>
    public static float RunTime; // in seconds
    static float nextFrameTime;
    static int currentFrame;
    static float deltaToNextFrame;
    float delta;
    static ReplayUi ui;
    static bool isNewFrame;

    /// <summary>
    /// Ids spawned in the current pass. They are removed from SoldierDeployTime only after the
    /// pass, because removing entries from a Dictionary while enumerating it throws.
    /// </summary>
    static List<int> processedSoldier;

    /// <summary>
    /// The order matters: clear the scene, create the maps, then spawn, because InitPlayBack1 adds
    /// to the maps and uses processedSoldier.
    /// </summary>
    static void StartPlayBackInternal1()
    {
        isPlayBackEnded = false;
        Main.ClearSceneMain(true);
        
        playbackBuildings = new Dictionary<int, ReplayBuilding>();
        playbackSoldiers = new Dictionary<int, ReplaySoldier>();

        // Must exist before InitPlayBack1, which adds the ids of pre-deployed soldiers to it.
        processedSoldier = new List<int>();
        InitPlayBack1();

        startTime = 0;
        RunTime = 0;
        currentSpeed = 1;
        isPlayingBack = true;

        ui.HideLoading();
    }

    /// <summary>
    /// Spawns every recorded building, then every soldier whose deploy time is -1, then plays the
    /// camera intro.
    /// </summary>
    static void InitPlayBack1()
    {
        foreach(var b in sourceClip1.Buildings)
        {
            // The first frame of each building list carries its type, position and level, so an
            // empty list would throw here.
            var bf = b.Value[0];
            string buildingType = bf.Type;
            // The prefab is looked up by the type at level 1. The recorded level is passed on to
            // the ReplayBuilding.
            string typeId = UtilString.GetIdFromTypeLevel(buildingType, 1);
            string resId = BuildingInfo.GetResourceId(typeId);
            GameObject bd = AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath(resId)) as GameObject;
            if(!bd)
            {
                throw new FileNotFoundException(string.Format("{0} cannot be found.", resId));
            }

            // This local shadows the static instance field only inside this loop body. The soldier
            // loop below uses the static field.
            GameObject instance = UnityEngine.Object.Instantiate(bd) as GameObject;
            ReplayBuilding rb = instance.AddComponent<ReplayBuilding>();
            rb.Id = b.Key;
            rb.Pos = bf.Pos;
            rb.Type = bf.Type;
            rb.Level = bf.Level;
            // Each building gets its whole frame list. The manager itself never steps building
            // frames in the ReplayClip1 path.
            rb.Frames = b.Value;
            rb.Init();

            playbackBuildings.Add(rb.Id, rb);
        }

        foreach(var st in sourceClip1.SoldierDeployTime)
        {
            // Soldiers seeded at record start carry the -1 sentinel and are spawned immediately.
            // Everyone else waits for CheckNewDeploySoldier.
            if(st.Value == -1)
            {
                instance.InitSinglePlaybackSoldier1(st.Key, sourceClip1.Soldiers[st.Key][0], sourceClip1.Soldiers[st.Key]);
                processedSoldier.Add(st.Key);
            }
        }
        // Removal is required: -1 is never greater than RunTime, so CheckNewDeploySoldier would
        // otherwise spawn these soldiers again and the duplicate Dictionary.Add would throw.
        GetRidOfProcessedId();

        MainCamera.Instance.PlayCameraInitEffect();

        if(CityBuildingCtrl.BuildingArea != null)
        {
            CityBuildingCtrl.BuildingArea.ShowRed();
            CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Waits one frame, then ends playback, so teardown runs outside the call stack that threw.
    /// </summary>
    System.Collections.IEnumerator ResetOnException()
    {
        yield return null;
        OnPlayBackEnd();
    }

    static void StartPlayBackInternal()
    {
        isPlayBackEnded = false;
        Main.ClearSceneMain(true);
        
        playbackBuildings = new Dictionary<int, ReplayBuilding>();
        playbackSoldiers = new Dictionary<int, ReplaySoldier>();
        InitPlayBack();

        startTime = 0;
        // With runTime and nextFrameTime both 0 and currentFrame at -1, the first UpdateInternal
        // tick immediately moves to frame 0.
        nextFrameTime = runTime = 0;
        currentFrame = -1;
        deltaToNextFrame = -1;
        currentSpeed = 1;
        isPlayingBack = true;

        ui.HideLoading();
    }

    /// <summary>
    /// Attaches the ReplayUi controller to a freshly instantiated panel under the top UI stretch
    /// panel.
    /// </summary>
    static void InitUi()
    {
        string panelName = "ReplayPanel";
        string assetPath = "UI/Panels/ReplayPanel";
        var tf = UIManager.InstantiateToAnyParent(assetPath, "/TopUIRoot/Camera/Stretch/StretchPanel", panelName);
        ui = tf.gameObject.AddComponent<ReplayUi>();
        ui.Init();
    }

    /// <summary>
    /// This is the older ReplayClip counterpart of InitPlayBack1, spawning buildings from
    /// InitialState and soldiers from InitialSoldierState.
    /// </summary>
    static void InitPlayBack()
    {
        foreach(var b in sourceClip.InitialState)
        {
            string typeId = UtilString.GetIdFromTypeLevel(b.Type, 1);
            string resId = BuildingInfo.GetResourceId(typeId);
            GameObject bd = AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath(resId)) as GameObject;
            if(!bd)
            {
                throw new FileNotFoundException(string.Format("{0} cannot be found.", resId));
            }

            GameObject instance = UnityEngine.Object.Instantiate(bd) as GameObject;
            ReplayBuilding rb = instance.AddComponent<ReplayBuilding>();
            rb.Id = b.Id;
            rb.Pos = b.Pos;
            rb.Type = b.Type;
            rb.Level = b.Level;
            rb.Init();

            playbackBuildings.Add(b.Id, rb);
        }       

        // A clip may have no initial soldier list, so it is checked for null before iterating.
        if(sourceClip.InitialSoldierState != null)
        {
            foreach(var ss in sourceClip.InitialSoldierState)
            {
                instance.InitSinglePlaybackSoldier(ss);
            }
        }       

        MainCamera.Instance.PlayCameraInitEffect();
    }

    /// <summary>
    /// Runs only ReplayClip1 playback. Any exception shows the error tip, clears isPlayingBack so
    /// later ticks do nothing, and schedules a single reset.
    /// </summary>
    void Update()
    {
        if(!isPlayingBack)
        {
            return;
        }

        try
        {
            UpdateInternal1();
        }
        catch(Exception e)
        {
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            UtilLog.LogError(e.ToString());
            isPlayingBack = false;
            if(instance != null)
            {
                instance.StartCoroutine(instance.ResetOnException());
            }
        }

        
    }

    /// <summary>
    /// Steps the older frame list, processing at most one Frame per tick, and only once runTime
    /// reaches nextFrameTime.
    /// </summary>
    void UpdateInternal()
    {
        startTime += Time.deltaTime;

        // update timeline
        runTime += Time.deltaTime;
        // The progress bar gets elapsed time as a fraction of the clip. Example: 30 s into a 90 s
        // clip reports about 0.33.
        ui.UpdateProgress(runTime / sourceClip.Length);

        if(runTime < nextFrameTime)
        {
            return;
        }

        StartNewFrame();

        if(sourceClip == null || currentFrame > sourceClip.Frames.Count - 1)
        {
            return;
        }

        Frame frame = sourceClip.Frames[currentFrame];

        // update building
        BuildState bs = frame.StateChangedBuilding;
        // The indexer throws for an id missing from playbackBuildings, so building frames must
        // refer to buildings in InitialState.
        if(bs != null && playbackBuildings[bs.Id] != null)
        {
            ReplayState state = (ReplayState)bs.State;
            int? target = bs.Target;
            // The target is cleared first, so a state whose target soldier is not spawned leaves
            // the building with no target.
            playbackBuildings[bs.Id].Target = null;
            if(target != null && playbackSoldiers.ContainsKey(target.Value)
                && playbackSoldiers[target.Value] != null)
            {
                playbackBuildings[bs.Id].Target = playbackSoldiers[target.Value].TargetPoint;
            }
            playbackBuildings[bs.Id].UpdateState(state);
        }

        // update soldier
        SoldierState s = frame.Soldier;
        if(s != null)
        {
            // A soldier's first frame only spawns it and ends the tick; the state in that frame is
            // not applied.
            if(!playbackSoldiers.ContainsKey(s.Id))
            {
                InitSinglePlaybackSoldier(s);
                return;
            }
                
            if(s.State == null)
            {
                return;
            }

            if(playbackSoldiers[s.Id] == null)
            {
                return;
            }

            // isNewFrame is set by StartNewFrame and cleared here, so a frame's soldier change is
            // applied at most once.
            if(!isNewFrame)
            {
                return;
            }
            else
            {
                isNewFrame = false;
            }

            ReplayState state = (ReplayState)s.State.Value;
            if(state == ReplayState.Dead)
            {
                playbackSoldiers[s.Id].DestroySoldier();
                return;
            }

            if(state == ReplayState.Moving)
            {
                // Movement runs from this frame's position to the position in the frame at
                // NextFrame. Example: FramTime 2.0 and next FramTime 3.5 give a 1.5 s move.
                int nextFrame = frame.NextFrame;
                Frame nf = sourceClip.Frames[nextFrame];
                float timeToNextFrame = nf.FramTime - frame.FramTime;
                float[] fromPos = s.Pos;
                float[] nextPos = null;
                SoldierState ss = nf.Soldier;
                if(ss != null && ss.Pos != null)
                {
                    nextPos = ss.Pos;
                }
                // When only one end is known, the missing end falls back to the soldier's current
                // position. When neither is known, the frame is skipped.
                if(fromPos == null && nextPos == null)
                {
                    return;
                }
                // The height comes from the current transform, because recorded positions hold
                // only x and z.
                Vector3 toPoint = nextPos != null ? new Vector3(nextPos[0], playbackSoldiers[s.Id].transform.position.y, nextPos[1])
                    : playbackSoldiers[s.Id].transform.position;
                Vector3 fromPoint = fromPos != null ? new Vector3(fromPos[0], playbackSoldiers[s.Id].transform.position.y, fromPos[1])
                    : playbackSoldiers[s.Id].transform.position;

                playbackSoldiers[s.Id].StartMoving(fromPoint, toPoint, timeToNextFrame);
                playbackSoldiers[s.Id].UpdateState(state);

                Vector3 diff = toPoint - fromPoint;
                // Flattening the direction keeps the soldier upright. The zero check skips the
                // turn because LookRotation needs a non-zero direction.
                diff = new Vector3(diff.x, 0, diff.z);
                if(diff == Vector3.zero)
                {
                    return;
                }
                Quaternion rot = Quaternion.LookRotation(diff);
                playbackSoldiers[s.Id].UpdateRot(rot);
            }
            else
            {
                playbackSoldiers[s.Id].UpdateState(state);

                if(state == ReplayState.Attacking)
                {
                    int? target = s.Target;
                    if(target == null)
                    {
                        return;
                    }

                    // Target ids are looked up among soldiers first, then among buildings.
                    if(playbackSoldiers.ContainsKey(target.Value)
                        && playbackSoldiers[target.Value] != null)
                    {
                        playbackSoldiers[s.Id].Target = playbackSoldiers[target.Value].TargetPoint;
                    }
                    else if(playbackBuildings.ContainsKey(target.Value)
                        && playbackBuildings[target.Value] != null)
                    {
                        playbackSoldiers[s.Id].Target = playbackBuildings[target.Value].TargetPoint;
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Each tick advances the clock and spawns newly due soldiers. Buildings and spawned soldiers
    /// receive their own frame lists at creation.
    /// </summary>
    void UpdateInternal1()
    {
        RunTime += Time.deltaTime;
        ui.UpdateProgress(RunTime / sourceClip1.Length);

        // Playback ends one second past the clip length. Example: Length 90 ends once RunTime
        // reaches 91.
        if(RunTime >= sourceClip1.Length + 1f)
        {
            SetEndState();
            return;
        }

        CheckNewDeploySoldier();
        GetRidOfProcessedId();
    }

    /// <summary>
    /// Spawns every soldier whose deploy time is at or below RunTime. Example: a soldier deployed
    /// at 12.4 appears on the first tick with RunTime at least 12.4, and one long tick can spawn
    /// several soldiers.
    /// </summary>
    void CheckNewDeploySoldier()
    {
        foreach(var st in sourceClip1.SoldierDeployTime)
        {
            if(st.Value <= RunTime)
            {
                instance.InitSinglePlaybackSoldier1(st.Key, sourceClip1.Soldiers[st.Key][0], sourceClip1.Soldiers[st.Key]);
                processedSoldier.Add(st.Key);
            }
        }
    }

    /// <summary>
    /// Runs after each enumeration of SoldierDeployTime, so the removals do not happen during the
    /// foreach.
    /// </summary>
    static void GetRidOfProcessedId()
    {
        foreach(int i in processedSoldier)
        {
            sourceClip1.SoldierDeployTime.Remove(i);
        }
        processedSoldier = new List<int>();
    }

    /// <summary>
    /// The prefab path comes from the icon of the level-1 type id. Missing optional fields default
    /// to MaxHp 0, Hp 0, Side 0 and Level 1, and every soldier starts Idle. A repeated id throws on
    /// Add.
    /// </summary>
    void InitSinglePlaybackSoldier(SoldierState soldier)
    {
        string typeId = UtilString.GetIdFromTypeLevel(soldier.Type, 1);
        string icon = ArmyNatureInfo.GetIcon(typeId);
        string path = string.Format("Role/{0}.prefab", icon);        
        UnityEngine.Object soldierAsset = AssetManager.GetAsset(path);
        if(!soldierAsset)
        {
            throw new FileNotFoundException(string.Format("{0} cannot be found.", path));
        }
        GameObject oj = UnityEngine.Object.Instantiate(soldierAsset) as GameObject;
        oj.transform.parent = SoldierUtil.SoldierParent;
        ReplaySoldier rs = oj.AddComponent<ReplaySoldier>();
        rs.Id = soldier.Id;
        rs.Pos = soldier.Pos;
        rs.Type = soldier.Type;
        rs.MaxHp = soldier.MaxHp == null ? 0 : soldier.MaxHp.Value;
        rs.Hp = soldier.Hp == null ? 0 : soldier.Hp.Value;
        rs.Side = soldier.Side == null ? (byte)0 : soldier.Side.Value;
        rs.Level = soldier.Level == null ? 1 : soldier.Level.Value;
        rs.Init();
        rs.UpdateHp();
        rs.State = ReplayState.Idle;

        playbackSoldiers.Add(rs.Id, rs);
    }

    /// <summary>
    /// Here soldier is the first entry of frames, which supplies the description fields. The full
    /// list is handed to the ReplaySoldier.
    /// </summary>
    void InitSinglePlaybackSoldier1(int id, SoldierFrame soldier, List<SoldierFrame> frames)
    {
        string typeId = UtilString.GetIdFromTypeLevel(soldier.Type, 1);
        string icon = ArmyNatureInfo.GetIcon(typeId);
        string path = string.Format("Role/{0}.prefab", icon);
        UnityEngine.Object soldierAsset = AssetManager.GetAsset(path);
        if(!soldierAsset)
        {
            throw new FileNotFoundException(string.Format("{0} cannot be found.", path));
        }
        GameObject oj = UnityEngine.Object.Instantiate(soldierAsset) as GameObject;
        oj.transform.parent = SoldierUtil.SoldierParent;
        ReplaySoldier rs = oj.AddComponent<ReplaySoldier>();
        rs.Id = id;
        rs.Pos = soldier.Pos;
        rs.Type = soldier.Type;
        rs.MaxHp = soldier.MaxHp == null ? 0 : soldier.MaxHp.Value;
        rs.Hp = soldier.Hp == null ? 0 : soldier.Hp.Value;
        rs.Side = soldier.Side == null ? (byte)0 : soldier.Side.Value;
        rs.Level = soldier.Level == null ? 1 : soldier.Level.Value;
        // Frames is assigned before Init, so Init can use it.
        rs.Frames = frames;
        rs.Init();
        rs.UpdateHp();
        rs.State = ReplayState.Idle;

        playbackSoldiers.Add(rs.Id, rs);
    }

    /// <summary>
    /// Moves to the next older-format frame, or ends playback after the last one.
    /// </summary>
    void StartNewFrame()
    {
        currentFrame++;
        isNewFrame = true;
        if(currentFrame > sourceClip.Frames.Count - 1)
        {
            isPlayingBack = false;
            SetEndState();
            return;
        }
        // The next frame is due at this frame's time plus its delta. Example: FramTime 4.0 and
        // DeltaToNextFrame 0.5 give a nextFrameTime of 4.5.
        startTime = sourceClip.Frames[currentFrame].FramTime;
        deltaToNextFrame = sourceClip.Frames[currentFrame].DeltaToNextFrame;
        delta += deltaToNextFrame;
        
        nextFrameTime = startTime + deltaToNextFrame;
    }    

    /// <summary>
    /// Soldiers are null-checked because those killed during playback may already be destroyed.
    /// Buildings are called without a check.
    /// </summary>
    void SetEndState()
    {
        foreach(var e in playbackSoldiers.Values)
        {
            if(e == null)
            {
                continue;
            }
            e.SetEndState();
        }
        foreach(var e in playbackBuildings.Values)
        {
            e.SetEndState();
        }

        ui.ShowFinish();
    }

    /// <summary>
    /// Teardown order: stop updates, reset speed, show loading, destroy playback objects, free
    /// memory, rebuild the main scene and login data, and finally allow a new replay.
    /// </summary>
    public static void OnPlayBackEnd()
    {
        isWaitingDownload = false;
        isPlayingBack = false;
        // SpeedUp changes the global Time.timeScale, so it is restored before the game scene comes
        // back.
        Time.timeScale = 1;
        
        Loading.BeginShow(Loading.LoadingType.FightProgress);
        sourceClip = null;
        ClearPlayBack();
        // Unused assets are unloaded and a collection is forced after the replay objects are
        // destroyed and before the scene is rebuilt.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        Main.InitSceneMain();
        Login.InitLoginGameData();
        isPlayBackEnded = true;
    }

    /// <summary>
    /// Destroys the spawned objects and the UI without resetting flags or reloading the scene.
    /// </summary>
    public static void Clear()
    {
        ClearPlayBack();
    }

    static void ClearPlayBack()
    {
        if(playbackBuildings != null)
        {
            foreach(var b in playbackBuildings.Values)
            {
                // The Unity null check also skips objects already destroyed elsewhere.
                if(b != null)
                {
                    UnityEngine.Object.Destroy(b.gameObject);
                }
            }
            playbackBuildings.Clear();
        }        

        if(playbackSoldiers != null)
        {
            foreach(var s in playbackSoldiers.Values)
            {
                if(s != null)
                {
                    UnityEngine.Object.Destroy(s.gameObject);
                }
            }
            playbackSoldiers.Clear();
        }        

        if(ui != null)
        {
            UnityEngine.Object.Destroy(ui.gameObject);
        }
    }

    /// <summary>
    /// Playback speed moves only through the steps 1, 2 and 4.
    /// </summary>
    static float currentSpeed = 1;
    /// <summary>
    /// Example: 1 becomes 2, 2 becomes 4, and 4 stays at 4 after the clamp.
    /// </summary>
    public static void SpeedUp()
    {
        currentSpeed *= 2;
        if(currentSpeed > 4)
        {
            currentSpeed = 4;
        }
        Time.timeScale = currentSpeed;
        ui.UpdateLabel(currentSpeed);
    }

    /// <summary>
    /// Example: 4 becomes 2, 2 becomes 1, and 1 stays at 1. Time.timeScale applies to the whole
    /// game until OnPlayBackEnd resets it.
    /// </summary>
    public static void SlowDown()
    {
        currentSpeed *= 0.5f;
        if(currentSpeed < 1)
        {
            currentSpeed = 1;
        }
        Time.timeScale = currentSpeed;
        ui.UpdateLabel(currentSpeed);
    }

    static ReplayManager instance;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// While recording, saves a snapshot of the older-format lists to a local file every five
    /// seconds. It idles one frame at a time when not recording and stops if the instance
    /// disappears.
    /// </summary>
    IEnumerator SyncEveryFiveSec()
    {        
        while(true)
        {
            if(!instance)
            {
                yield break;
            }

            if(!isRecording)
            {
                yield return null;
                continue;
            }

            // save to local
            float length = 0;
            // The clip length is the sum of the frame deltas, not wall-clock time.
            foreach(var f in frames)
            {
                length += f.DeltaToNextFrame;
            }
            var _savedClip = new ReplayClip
            {
                InitialState = buildings,
                InitialSoldierState = defSoldiers,
                Frames = frames,
                Length = length
            };
            string fileName = Application.persistentDataPath + "/TempVideo";
            try
            {

                // Serialization runs on the coroutine. Only the file write goes to a new thread,
                // passed as an object array of {file name, bytes}.
                new Thread(SaveFile).Start(new object[] { fileName, UtilProtobuf.Serialize<ReplayClip>(_savedClip) });                
            }
            catch(Exception ex)
            {
                Debug.LogWarning(ex.ToString());
                // A failure to serialize or to start the thread ends the loop and the coroutine.
                break;
            }
            yield return new WaitForSeconds(5);
        }
    }

    /// <summary>
    /// Runs on a worker thread that nothing waits on, so all errors are logged here. The old file
    /// is deleted before the new bytes are written.
    /// </summary>
    void SaveFile(object param)
    {
        try
        {
            string fileName = ((object[])param)[0].ToString();
            if(File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.WriteAllBytes(fileName, (byte[])((object[])param)[1]);        
        }
        catch(Exception ex)
        {
            Debug.LogWarning(ex.ToString());
        }
    }

    /// <summary>
    /// Posts the raw clip bytes under the given id. After the request completes, the static buffers
    /// are reset and the battle result is notified even if the upload failed; an error is only
    /// logged.
    /// </summary>
    IEnumerator PostToServer(byte[] clip, string id)
    {
        string url = LoginedServerInfo.replayURL + "/api/video/upload.do?vid=" + id;
        UtilLog.LogNormal(url);
        // The token is appended after the URL is logged, so the logged URL does not contain it.
        url += "&tokenKey=" + Login.tokenKey;
        WWW www = new WWW(url, clip, new Hashtable());
        yield return www;
        savedClip = null;
        serializedBytes = null;

        PostProcessStopRecord();
        PvpBattleResult.OnReplayUploadDone();

        if(www.error != null)
        {            
            UtilLog.LogError("get string result error:" + www.error);
            yield break;
        }
    }

    /// <summary>
    /// Re-posts the locally saved file under the id from ClientStore. It quietly does nothing
    /// without an instance, an id or the file.
    /// </summary>
    public static void TryResend()
    {
        try
        {
            if(!instance)
            {
                return;
            }

            string id = ClientStore.GetVid();
            if(string.IsNullOrEmpty(id))
            {
                return;
            }

            string fileName = Application.persistentDataPath + "/TempVideo";    
            if(File.Exists(fileName))
            {
                instance.StartCoroutine(instance.PostToServer(File.ReadAllBytes(fileName), id));
            }
        }
        catch(Exception e)
        {
            Debug.LogWarning(e.ToString());
        }
    }

    /// <summary>
    /// Downloads and deserializes a ReplayClip1. Every failure destroys the UI and shows a tip, and
    /// isPlayBackEnded stays true, so another replay can be started.
    /// </summary>
    IEnumerator GetReplay(string battleId)
    {
        string url = LoginedServerInfo.replayURL + "/api/video/download.do?vid=" + battleId;
        UtilLog.LogNormal(url);
        url += "&tokenKey=" + Login.tokenKey;
        WWW www = new WWW(url);
        yield return www;

        if(www.error != null)
        {            
            UtilLog.LogError("get string result error:" + www.error);
            if(ui != null)
            {
                UnityEngine.Object.Destroy(ui.gameObject);
            }
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            yield break;
        }

        // The download is dropped if playback was cancelled or ended while the request was in
        // flight.
        if(!isWaitingDownload)
        {
            yield break;
        }

        ReplayClip1 clip = null;
        try
        {
            // An empty response is treated as an expired replay and gets its own tip.
            if(www.bytes.Length == 0)
            {
                TinyTip.ShowTips("[FF0000]录像已过期[-]");
                if(ui != null)
                {
                    UnityEngine.Object.Destroy(ui.gameObject);
                }
                // C# allows yield break inside a try with a catch but not yield return, so the
                // clip is kept in a local and StartPlayBack1 is called after the block.
                yield break;
            }
            clip = UtilProtobuf.Deserialize<ReplayClip1>(www.bytes);
        }
        catch(Exception ex)
        {
            UtilLog.LogError(ex.ToString());
            TinyTip.ShowTips("[FF0000]录像文件下载出错[-]");
            if(ui != null)
            {
                UnityEngine.Object.Destroy(ui.gameObject);
            }
            yield break;
        }

        StartPlayBack1(clip);
    }

    /// <summary>
    /// The ProtoMember numbers, not the declaration order, define the wire layout. Changing them
    /// makes previously saved files unreadable.
    /// </summary>
    [ProtoContract]
    public class ReplayClip
    {
        [ProtoMember(1)]
        public List<BuildInitState> InitialState { get; set; }

        [ProtoMember(3)]
        public List<Frame> Frames { get; set; }

        [ProtoMember(4)]
        public float Length { get; set; }

        [ProtoMember(2)]
        public List<SoldierState> InitialSoldierState { get; set; }
    }

    /// <summary>
    /// FramTime is the frame's playback time. NextFrame is an index into Frames whose soldier
    /// position UpdateInternal uses as the move destination.
    /// </summary>
    [ProtoContract]
    public class Frame
    {
        [ProtoMember(1)]
        public float DeltaToNextFrame { get; set; }

        [ProtoMember(4)]
        public float FramTime { get; set; }

        [ProtoMember(5)]
        public int NextFrame { get; set; }

        [ProtoMember(2)]
        public BuildState StateChangedBuilding { get; set; }
        
        [ProtoMember(3)]
        public SoldierState Soldier { get; set; }
    }

    [ProtoContract]
    public class BuildInitState
    {
        [ProtoMember(1)]
        public int Id { get; set; }
        
        [ProtoMember(2)]
        public string Type { get; set; }
        
        [ProtoMember(3)]
        public float[] Pos { get; set; }
        
        [ProtoMember(4)]
        public int Level { get; set; }
    }

    [ProtoContract]
    public class BuildState
    {
        [ProtoMember(1)]
        public int Id { get; set; }
        
        [ProtoMember(2)]
        public byte State { get; set; }
        
        [ProtoMember(3)]
        public int? Target { get; set; }
    }

    /// <summary>
    /// The optional fields are nullable, so frames can omit them. Playback substitutes defaults
    /// where they are missing.
    /// </summary>
    [ProtoContract]
    public class SoldierState
    {
        [ProtoMember(9)]
        public int Id { get; set; }
        
        [ProtoMember(2)]
        public float[] Pos { get; set; }
        
        [ProtoMember(5)]
        public byte? State { get; set; }

        [ProtoMember(6)]
        public int? Target { get; set; }
        
        [ProtoMember(1)]
        public string Type { get; set; }
        
        [ProtoMember(3)]
        public float? Hp { get; set; }
        
        [ProtoMember(4)]
        public int? MaxHp { get; set; }
        
        [ProtoMember(7)]
        public byte? Side { get; set; }

        [ProtoMember(8)]
        public int? Level { get; set; }
    }

    /// <summary>
    /// The layout StopRecordInternal writes and GetReplay reads. All three maps are keyed by
    /// recorded ReplayId, and Length is in real seconds.
    /// </summary>
    [ProtoContract]
    public class ReplayClip1
    {
        [ProtoMember(1)]
        public Dictionary<int, List<BuildingFrame>> Buildings { get; set; }

        [ProtoMember(2)]
        public Dictionary<int, List<SoldierFrame>> Soldiers { get; set; }

        [ProtoMember(3)]
        public Dictionary<int, float> SoldierDeployTime { get; set; }

        [ProtoMember(4)]
        public float Length { get; set; }
    }

    /// <summary>
    /// Only the first frame in a list sets Type, Pos and Level. Later frames set Time, State and
    /// Target.
    /// </summary>
    [ProtoContract]
    public class BuildingFrame
    {
        [ProtoMember(1)]
        public float Time { get; set; }

        [ProtoMember(2)]
        public byte? State { get; set; }

        [ProtoMember(3)]
        public int? Target { get; set; }

        [ProtoMember(4)]
        public string Type { get; set; }

        [ProtoMember(5)]
        public float[] Pos { get; set; }

        [ProtoMember(6)]
        public int Level { get; set; }
    }

    /// <summary>
    /// A frame either describes the soldier in full (its first entry) or carries only time,
    /// position, state and an optional target.
    /// </summary>
    [ProtoContract]
    public class SoldierFrame
    {
        [ProtoMember(1)]
        public float Time { get; set; }

        [ProtoMember(2)]
        public float[] Pos { get; set; }

        [ProtoMember(3)]
        public byte? State { get; set; }

        [ProtoMember(4)]
        public int? Target { get; set; }

        [ProtoMember(5)]
        public string Type { get; set; }

        [ProtoMember(6)]
        public float? Hp { get; set; }

        [ProtoMember(7)]
        public int? MaxHp { get; set; }

        [ProtoMember(8)]
        public byte? Side { get; set; }

        [ProtoMember(9)]
        public int? Level { get; set; }
    }
}
