/*
 * Pools bullet objects per prefab path so fights reuse instances instead of creating one per shot.
 * InitFightBullets preloads them, and PopBullet hands out an inactive bullet, creating one when
 * the queue is empty. RecycleBullet deactivates the bullet and requeues it by its name.
 * CleanFightBullets empties the pool; bullets recycled afterwards, or while no fight controller
 * exists, are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour {

    static BulletManager mInstance = null;

    void Awake() {
        mInstance = this;
    }

    static int maxBulletPerUnit = 3;

    static Dictionary<string, Queue<Transform>> fightBulletCache = new Dictionary<string, Queue<Transform>>();
    public static void InitFightBullets(string bulletPath) {
        if (string.IsNullOrEmpty(bulletPath)) {
            return;
        }

        if (!fightBulletCache.ContainsKey(bulletPath)) {
            fightBulletCache.Add(bulletPath, new Queue<Transform>());
        }

        // Each call adds three more, so initializing the same path twice leaves six queued.
        for (int i = 0; i < maxBulletPerUnit; i++) {
            EnqueueSingleBullet(bulletPath);
        }
    }

    public static void CleanFightBullets() {
        foreach (KeyValuePair<string, Queue<Transform>> kvp in fightBulletCache) {
            foreach (Transform tr in kvp.Value) {
                if (tr != null) {
                    Destroy(tr.gameObject);
                }
            }
            kvp.Value.Clear();
        }
        fightBulletCache.Clear();
        fightBulletCache = new Dictionary<string, Queue<Transform>>();
    }

    public static Transform PopBullet(string path) {
        if(!fightBulletCache.ContainsKey(path)) {
            fightBulletCache.Add(path, new Queue<Transform>());
        }
        if (fightBulletCache[path].Count == 0) {
            EnqueueSingleBullet(path);
        }
        // The bullet comes back inactive at its parking position; the caller places and activates
        // it.
        return fightBulletCache[path].Dequeue();
    }

    public static void RecycleBullet(Transform tr) {
        tr.gameObject.SetActive(false);
        // The lookup uses the object name, which EnqueueSingleBullet sets to the path.
        if (fightBulletCache.Count == 0 || !fightBulletCache.ContainsKey(tr.name) || FightCtrl.instance == null) {
            Destroy(tr.gameObject);
            return;
        }
        fightBulletCache[tr.name].Enqueue(tr);
    }

    static void EnqueueSingleBullet(string bulletPath) {
        GameObject bullutPrefab = (GameObject)AssetManager.GetAsset(string.Format("Bullets/{0}",bulletPath));
        if (bullutPrefab == null) {
            UtilLog.LogWarning(string.Format("{0}", bulletPath));
        }
        
        // Parked far off-screen and inactive until handed out.
        GameObject bulletGo = (GameObject)Instantiate(bullutPrefab, new Vector3(-1000, -1000, -1000), Quaternion.identity);
        // Replaces the "(Clone)" name Instantiate gives, so RecycleBullet can find the queue by
        // name.
        bulletGo.name = bulletPath;
        bulletGo.SetActive(false);
        fightBulletCache[bulletPath].Enqueue(bulletGo.transform);
    }
}
