/*
 * Newbie-guide fight logic that builds the defending side from a server dictionary and forces auto
 * AI. InitDefense applies an optional defence buff and adds each listed soldier and building. It
 * then loads cash, mine and their maxima into fields and rob managers, plus an optional level and
 * the defender name. NewOrder returns no order and switches the running FightCtrl to auto AI.
 */
using System.Collections.Generic;
using UnityEngine;
using NewbieGuide;

public class NewbieEvpLogic : NewbieFight
{
    public override void InitDefense(object dataObj)
    {
        Dictionary<string, object> defenseData = (Dictionary<string, object>)dataObj;

        List<object> soldierList = (List<object>)defenseData["soldierList"];
        object buffObj = null;
        // TryGetValue leaves buffObj null when "buff" is missing, so the buff step is skipped.
        defenseData.TryGetValue("buff", out buffObj);
        if (buffObj != null)
        {
            BuffManager.Instance().HandleDefenseSideBuff(buffObj);
        }
        foreach (object soldObj in soldierList)
        {
            Dictionary<string, object> soldier = (Dictionary<string, object>)soldObj;
            string id = (string)soldier["id"];
            string type = (string)soldier["type"];
            int hp = (int)(long)soldier["hp"];
            int level = (int)(long)soldier["level"];
            List<object> l = (List<object>)soldier["pos"];
            int defaultAIState = this.GetDefaultAIState();
            // A per-soldier "state" entry overrides the default AI state from GetDefaultAIState.
            if (soldier.ContainsKey("state"))
            {
                defaultAIState = (int)(long)soldier["state"];
                UtilLog.LogNormal("Contains state key:" + defaultAIState);
            }
            // Soldier positions arrive in tenths, so pos [35, 120] becomes Vector2(3.5, 12).
            // Building positions below are passed unscaled as Int2.
            int x = (int)(long)l[0];
            int y = (int)(long)l[1];
            AddDefenseSoldier(id, type, level, hp, new Vector2(((float)x) / 10f, ((float)y) / 10f), defaultAIState);
        }

        List<object> buildingList = (List<object>)defenseData["buildingList"];
        foreach (object buildObj in buildingList)
        {
            Dictionary<string, object> building = (Dictionary<string, object>)buildObj;
            string id = (string)building["id"];
            string type = (string)building["type"];
            int level = (int)(long)building["level"];
            List<object> l = (List<object>)building["pos"];
            int x = (int)(long)l[0];
            int y = (int)(long)l[1];
            Int2 pos = new Int2(x, y);
            AddDefenseBuilding(id, type, level, pos);
        }
        
            // The starting cash is copied to initDefCash and seeded into cashRobManager; mine goes
            // through the same steps.
            defCash = (int)(long) defenseData["cash"];
            initDefCash = defCash;
        
        cashRobManager.InitResource(defCash);
        maxDefCash = (int)(long)defenseData["maxCash"];
        
            defMine = (int)(long) defenseData["mine"];
            initDefMine = defMine;
        
        mineRobManager.InitResource(defMine);
        maxDefMine = (int)(long)defenseData["maxMine"];
        // "level" is optional, and defenseLevel keeps its prior value when it is absent. A missing
        // "name", "cash", "mine" or maxima key throws KeyNotFoundException.
        if (defenseData.ContainsKey("level"))
        {
            defenseLevel = (int)(long)defenseData["level"];
        }
        defName = (string)defenseData["name"];
    }
    
    public override Order NewOrder(Soldier soldier)
    {
        // FightCtrl.instance must exist when this runs, or this line throws
        // NullReferenceException.
        FightCtrl.instance.isAutoAI = true;
        return null;
    }
}
