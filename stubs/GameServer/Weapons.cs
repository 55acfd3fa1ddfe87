// Game server stand-in: weapon parts (WeaponRpc, WeaponUserData): the whole data (1055), and the
// changes of each operation (1054 with the result code of WeaponConst: research with gold or
// blueprints, exchange of credits for a blueprint, arming, taking off, merging), with the parts'
// experience and qualities from the weapon and picture tables of Database.sql.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int RESULT_PUTON = 1, RESULT_TAKEOFF = 2, RESULT_MERGE = 3, RESULT_EXCHANGE = 4, RESULT_PICTURE_RESEARCH = 5,
        RESULT_GOLD_RESEARCH = 6, RESULT_PICTURE_RESEARCH_ALL = 7;
    /// <summary>How many parts the store holds.</summary>
    const int WeaponStoreSize = 100;

    static Dictionary<string, object> PartJson(WeaponPart w)
    {
        Dictionary<string, object> d = new Dictionary<string, object> { { "id", w.Type }, { "level", w.Level }, { "exp", w.Exp } };
        if (w.Armed)
            d["pos"] = w.Pos;
        return d;
    }

    Dictionary<string, object> PicturesJson()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        foreach (KeyValuePair<int, int> kv in player.Pictures)
            d[kv.Key.ToString()] = kv.Value;
        return d;
    }

    void PushWeapons()
    {
        Dictionary<string, object> unused = new Dictionary<string, object>(), used = new Dictionary<string, object>();
        foreach (KeyValuePair<string, WeaponPart> kv in player.WeaponParts)
        {
            if (!kv.Value.Armed)
            {
                unused[kv.Key] = PartJson(kv.Value);
                continue;
            }
            object slot;
            if (!used.TryGetValue(kv.Value.UseType.ToString(), out slot))
                used[kv.Value.UseType.ToString()] = slot = new Dictionary<string, object>();
            ((Dictionary<string, object>)slot)[kv.Key] = PartJson(kv.Value);
        }
        Push(1055, new List<object> { new Dictionary<string, object>
        {
            { "max_unused_weapon", WeaponStoreSize }, { "credits", player.Credits }, { "unused", unused }, { "picture", PicturesJson() }, { "used", used },
        } });
    }

    int StoredParts()
    {
        int n = 0;
        foreach (WeaponPart w in player.WeaponParts.Values)
            if (!w.Armed)
                n++;
        return n;
    }

    static GameData.WeaponRow WeaponRow(string type, int level)
    {
        return GameData.Weapons().Find(r => r.Type == type && r.Level == level);
    }

    /// <summary>New parts of level 1, of a quality (0: any), drawn at random; their changes.</summary>
    Dictionary<string, object> DrawParts(int count, int quality)
    {
        List<GameData.WeaponRow> kinds = GameData.Weapons().FindAll(r => r.Level == 1 && (quality == 0 || r.Quality == quality));
        Dictionary<string, object> got = new Dictionary<string, object>();
        for (int i = 0; i < count && kinds.Count > 0; i++)
        {
            GameData.WeaponRow row;
            lock (random)
                row = kinds[random.Next(kinds.Count)];
            WeaponPart w = new WeaponPart { Type = row.Type, Level = 1, UseType = row.UseType };
            string id = "p" + player.NextWeaponId++;
            player.WeaponParts[id] = w;
            got[id] = PartJson(w);
        }
        return got;
    }

    void PushWeaponChange(int code, Dictionary<string, object> change)
    {
        change["tips"] = code;
        change["credits"] = player.Credits;
        Push(1054, new List<object> { change });
    }

    /// <summary>[count]: parts bought with gold, 20 a part, 180 for ten (WeaponResearch's prices).</summary>
    void GoldResearch(List<object> args)
    {
        int count = Convert.ToInt32(args[0]);
        if (count <= 0 || StoredParts() + count > WeaponStoreSize)
        {
            Tip("配件库空间不足");
            return;
        }
        if (!Pay(new[] { 0, 0, count == 10 ? 180 : 20 * count, 0 }, 0))
            return;
        PushWeaponChange(RESULT_GOLD_RESEARCH, new Dictionary<string, object> { { "add_unused_weapon", DrawParts(count, 0) } });
    }

    /// <summary>Blueprints of a quality turned into parts of that quality, one each; each gives its
    /// credits.</summary>
    Dictionary<string, object> UsePictures(int quality, int count, Dictionary<string, object> got)
    {
        int have;
        player.Pictures.TryGetValue(quality, out have);
        count = Math.Min(have, Math.Min(count, WeaponStoreSize - StoredParts()));
        if (count <= 0)
            return got;
        player.Pictures[quality] = have - count;
        int[] picture = GameData.Picture(quality);
        player.Credits += picture == null ? 0 : picture[0] * count;
        foreach (KeyValuePair<string, object> kv in DrawParts(count, quality))
            got[kv.Key] = kv.Value;
        return got;
    }

    /// <summary>[quality, count (0: all of it)].</summary>
    void PictureResearch(List<object> args)
    {
        int quality = Convert.ToInt32(args[0]);
        int count = Convert.ToInt32(args[1]);
        int have;
        player.Pictures.TryGetValue(quality, out have);
        Dictionary<string, object> got = UsePictures(quality, count <= 0 ? have : count, new Dictionary<string, object>());
        PushWeaponChange(RESULT_PICTURE_RESEARCH, new Dictionary<string, object> { { "add_unused_weapon", got }, { "picture", PicturesJson() } });
    }

    void AllPictureResearch()
    {
        Dictionary<string, object> got = new Dictionary<string, object>();
        foreach (int quality in new List<int>(player.Pictures.Keys))
            UsePictures(quality, player.Pictures[quality], got);
        PushWeaponChange(RESULT_PICTURE_RESEARCH_ALL, new Dictionary<string, object> { { "add_unused_weapon", got }, { "picture", PicturesJson() } });
    }

    /// <summary>[quality]: one blueprint for its price in credits.</summary>
    void ExchangePicture(List<object> args)
    {
        int quality = Convert.ToInt32(args[0]);
        int[] picture = GameData.Picture(quality);
        if (picture == null || player.Credits < picture[1])
        {
            Tip("积分不足");
            return;
        }
        player.Credits -= picture[1];
        int have;
        player.Pictures.TryGetValue(quality, out have);
        player.Pictures[quality] = have + 1;
        PushWeaponChange(RESULT_EXCHANGE, new Dictionary<string, object> { { "picture", PicturesJson() } });
    }

    WeaponPart FindPart(object id)
    {
        WeaponPart w;
        if (!player.WeaponParts.TryGetValue(Convert.ToString(id), out w))
            Tip("配件不存在");
        return w;
    }

    /// <summary>[part id, slot]: arms a stored part; a part armed in that slot of the same use type
    /// goes back to the store.</summary>
    void PutOnWeapon(List<object> args)
    {
        string id = Convert.ToString(args[0]);
        int pos = Convert.ToInt32(args[1]);
        WeaponPart w = FindPart(id);
        if (w == null || w.Armed)
            return;
        Dictionary<string, object> change = new Dictionary<string, object>();
        foreach (KeyValuePair<string, WeaponPart> kv in player.WeaponParts)
        {
            if (!kv.Value.Armed || kv.Value.UseType != w.UseType || kv.Value.Pos != pos)
                continue;
            kv.Value.Armed = false;
            kv.Value.Pos = 0;
            change["sub_used_weapon"] = new List<object> { kv.Key };
            change["add_unused_weapon"] = new Dictionary<string, object> { { kv.Key, PartJson(kv.Value) } };
            break;
        }
        w.Armed = true;
        w.Pos = pos;
        change["sub_unused_weapon"] = new List<object> { id };
        change["add_used_weapon"] = new Dictionary<string, object> { { w.UseType.ToString(), new Dictionary<string, object> { { id, PartJson(w) } } } };
        PushWeaponChange(RESULT_PUTON, change);
    }

    /// <summary>[part id]: an armed part back to the store, if there is room.</summary>
    void TakeOffWeapon(List<object> args)
    {
        string id = Convert.ToString(args[0]);
        WeaponPart w = FindPart(id);
        if (w == null || !w.Armed)
            return;
        if (StoredParts() >= WeaponStoreSize)
        {
            Tip("配件库空间不足");
            return;
        }
        w.Armed = false;
        w.Pos = 0;
        PushWeaponChange(RESULT_TAKEOFF, new Dictionary<string, object>
        {
            { "sub_used_weapon", new List<object> { id } }, { "add_unused_weapon", new Dictionary<string, object> { { id, PartJson(w) } } },
        });
    }

    /// <summary>[target id, [part ids]]: the stored parts go into the target, which gains the
    /// experience each gives (its level's exp and what it had gathered) and rises while it has the
    /// experience the next level needs.</summary>
    void MergeWeapons(List<object> args)
    {
        string id = Convert.ToString(args[0]);
        WeaponPart target = FindPart(id);
        List<object> sources = args.Count > 1 ? args[1] as List<object> : null;
        if (target == null || sources == null || sources.Count == 0)
            return;
        List<object> gone = new List<object>();
        foreach (object o in sources)
        {
            WeaponPart w;
            string sid = Convert.ToString(o);
            if (sid == id || gone.Contains(sid) || !player.WeaponParts.TryGetValue(sid, out w) || w.Armed)
                continue;
            GameData.WeaponRow row = WeaponRow(w.Type, w.Level);
            target.Exp += w.Exp + (row == null ? 0 : row.Exp);
            player.WeaponParts.Remove(sid);
            gone.Add(sid);
        }
        GameData.WeaponRow next;
        while ((next = WeaponRow(target.Type, target.Level + 1)) != null && target.Exp >= next.NeedExp)
            target.Level++;
        Dictionary<string, object> change = new Dictionary<string, object> { { "sub_unused_weapon", gone } };
        if (target.Armed)
            change["add_used_weapon"] = new Dictionary<string, object> { { target.UseType.ToString(), new Dictionary<string, object> { { id, PartJson(target) } } } };
        else
            change["add_unused_weapon"] = new Dictionary<string, object> { { id, PartJson(target) } };
        PushWeaponChange(RESULT_MERGE, change);
    }
}
