/*
 * Sets up a fight where the player's own army and city face each other. InitAttack turns every
 * soldier in SoldierUtil.soldierMap into a deployable attacker and sets the population cap.
 * InitDefense places the city's key buildings and those same soldiers as defenders where they
 * stand. Both preload the effects, bullets and audio each unit type needs. Syncing uses DumbSync,
 * ending exits straight through FightCtrl.StaticExitFight, and the fight UI is shown without its
 * resource, header and time parts or the YuanBing button.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using zips = ICSharpCode.SharpZipLib.Zip;
using NewbieGuide;

public class ExerciseLogic : FightLogic
{

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the id is a six-digit number
    /// from 100000 to 999999. It is drawn once per call, so all amount copies share one server id.
    /// hp comes from the type-and-level data, and amount 0 adds nothing.
    /// </summary>
    private void AddTestDeploySoldier(string type, int level, int amount)
    {
        string serverId = string.Format ("{0}", UnityEngine.Random.Range(100000, 1000000));
        string soldierId = UtilString.GetIdFromTypeLevel(type, level);
        int hp = ArmyNatureInfo.GetHp(soldierId);

        for (int i=0; i<amount; i++)
        {
            AddDeploySoldier(serverId, type, level, hp);
        }
    }

    /// <summary>
    /// Adds 30 level-1 copies of each of the 15 listed types, 450 deploy entries in all.
    /// </summary>
    void TestAddDeploySoldier()
    {
        AddTestDeploySoldier("s001", 1, 30);
        AddTestDeploySoldier("s002", 1, 30);
        AddTestDeploySoldier("s003", 1, 30);
        AddTestDeploySoldier("s004", 1, 30);
        AddTestDeploySoldier("s005", 1, 30);
        AddTestDeploySoldier("s006", 1, 30);
        AddTestDeploySoldier("s007", 1, 30);

        AddTestDeploySoldier("s010", 1, 30);
        AddTestDeploySoldier("s011", 1, 30);
        AddTestDeploySoldier("s012", 1, 30);

        AddTestDeploySoldier("s015", 1, 30);
        AddTestDeploySoldier("s016", 1, 30);
        AddTestDeploySoldier("s017", 1, 30);
        AddTestDeploySoldier("s018", 1, 30);
        AddTestDeploySoldier("s019", 1, 30);
    }

    /// <summary>
    /// Each of the 10 defenders draws its own random id and gets 300 hp, position (0, 0) and AI
    /// state 1.
    /// </summary>
    void TestAddDefenseSoldier()
    {
        for (int i=0; i<10; i++)
        {
            string serverId = string.Format ("{0}", UnityEngine.Random.Range(100000, 1000000));
            AddDefenseSoldier(serverId, "s001", 1, 300, new Vector2(0, 0), 1);
        }
    }

    /// <summary>
    /// attackData is not read. The army comes from SoldierUtil.soldierMap, so each soldier there
    /// becomes one deploy entry under its own server id and current hp.
    /// </summary>
    public override void InitAttack(object attackData)
    {
        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            Soldier s = kv.Value;
            Vector2 pos = s.GetV2Pos();
            AddDeploySoldier(s.ServerId, s.Type, s.Level, s.Hp);
            EffectManager.InitFightEffectsForSoldier(s.Type);
            BulletManager.InitFightBullets(ArmyNatureInfo.GetString(UtilString.GetIdFromTypeLevel(s.Type, s.Level), "Bullet"));
            AudioManager.InitFightAudioForSoldier(s.Type);
        }
        // The cap is the user's max population, and deployManager gets the same value.
        population = UserData.Instance.GetMaxPopulation();
        deployManager.MaxPopulation = population;
    }

    /// <summary>
    /// dataObj is not read. Buildings are added at their grid coordinate, and soldiers at their
    /// world position with their command state cast to int, so the defenders mirror the city as it
    /// stands.
    /// </summary>
    public override void InitDefense(object dataObj)
    {
        CityBuildingCtrl ctrl = CityBuildingCtrl.Instance;
        foreach (KeyValuePair<string, BuildingBase> kv in ctrl.KeyBuildings)
        {
            BuildingBase b = kv.Value;
            Int2 coor = b.Coordinate;
            AddDefenseBuilding(b.Id, b.Type, b.Level, coor);
            EffectManager.InitFightEffectsForBuilding(b.Type);
            BulletManager.InitFightBullets(FightBuildingDataInfo.GetBullet(UtilString.GetIdFromTypeLevel(b.Type, b.Level)));
            AudioManager.InitFightAudioForBuilding(b.Type);
        }
        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            Soldier s = kv.Value;
            Vector2 pos = s.GetV2Pos();
            AddDefenseSoldier(s.ServerId, s.Type, s.Level, s.Hp, pos, (int)s.commandState);
            EffectManager.InitFightEffectsForSoldier(s.Type);
            BulletManager.InitFightBullets(ArmyNatureInfo.GetString(UtilString.GetIdFromTypeLevel(s.Type, s.Level), "Bullet"));
            AudioManager.InitFightAudioForSoldier(s.Type);
        }
    }

    /// <summary>
    /// The base UI is built first; only then are its resource, header and time parts and the
    /// YuanBing button hidden, before the camera's opening effect plays.
    /// </summary>
    public override void InitUI()
    {
        base.InitUI();

        FightCommonUI ui = FightCommonUI.Instance();
        ui.SetResourceVisible(false);
        ui.SetHasResourceVisible(false);
        ui.SetHeaderVisible(false);
        ui.SetTimeVisible(false);
        ui.HideYuanBingBtn();
        MainCamera.Instance.PlayCameraInitEffect();
    }

    public override void InitFightSync()
    {
        fightSync = new DumbSync();
    }

    /// <summary>
    /// Ending needs no server request here; it goes straight to the shared exit path.
    /// </summary>
    public override void ReqEndFight()
    {
        FightCtrl.StaticExitFight();
    }

    /// <summary>
    /// Buttons not listed in the switch are ignored.
    /// </summary>
    protected override void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
    {
        switch (flag)
        {
            case FightCommonUI.ButtonFlag.reutrnhome:
                FightCtrl.StaticExitFight();
                break;
            case FightCommonUI.ButtonFlag.autoai:
                FightCtrl.instance.ReverseAutoAI();
                break;
            case FightCommonUI.ButtonFlag.soldierbtnclick:
                SelectArmy.UnselectAllSoldiers();
                break;
            case FightCommonUI.ButtonFlag.selectall:
                SelectArmy.SelectAllAttackSoldier();
                break;
            default:
                break;
        }
    }
}
