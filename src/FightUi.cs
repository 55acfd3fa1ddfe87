/*
 * Builds a row of soldier selection buttons and tracks which one the player picked. Init must run
 * before AddSoldier, because it creates the container and the soldiers dictionary that AddSoldier
 * uses. Each button is cloned from the prefab on AstarPath.Instance, labelled "id-amount" and
 * wired to OnSoldierClick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Seldenor.Pathfinding;

public class FightUi : MonoBehaviour
{
    private static FightUi _instance;

    public static FightUi Instance
    {
        get
        {
            return _instance;
        }
    }

    private GameObject soldierSelectionContainer;
    private Dictionary<string, Transform> soldiers;
	
    public FightLogic Logic { get; private set; }

    public string SelectedSolider { get; protected set; }

    public void Init(FightLogic fightLogic)
    {
        Logic = fightLogic;
        InitSoldierSelectionContainer();
    }

    public void UpdateDamageProgressPercentage(int percentage)
    {
    }

    public void UpdateDamageProgressStar(int star)
    {
    }

    public void AddSoldier(string id, int amount)
    {
        GameObject soldierButton = UnityEngine.Object.Instantiate(AstarPath.Instance.SoldierSelection) as GameObject;
        soldierButton.name = id;

        soldierButton.transform.parent = soldierSelectionContainer.transform;
        soldierButton.transform.localScale = Vector3.one;
        // Buttons sit 115 units apart in the order they are added, so the third soldier (Count 2)
        // lands at x = 230.
        soldierButton.transform.localPosition = new Vector3(115 * soldiers.Count, 0, 0);
        soldierButton.GetComponent<UIEventListener>().onClick = this.OnSoldierClick;

        soldierButton.GetComponentInChildren<UILabel>().text = string.Format("{0}-{1}", id, amount);
        // Dictionary.Add throws ArgumentException if the same id is added twice; that happens
        // after the button has already been instantiated.
        soldiers.Add(id, soldierButton.transform);
    }

    private void OnSoldierClick(GameObject go)
    {
        UtilLog.LogNormal(string.Format("{0} clicked.", go.name));
        // AddSoldier names each button after its soldier id, so the clicked object's name is the
        // selection. That button is tinted green and every other one white.
        SelectedSolider = go.name;

        foreach (string solderType in soldiers.Keys)
        {
            UISprite sprite = soldiers[solderType].GetComponent<UISprite>();
            sprite.color = string.Equals(solderType, go.name) ? Color.green : Color.white;
        }
    }

    private void InitSoldierSelectionContainer()
    {
        this.soldierSelectionContainer = new GameObject("Soldier Selection");
        this.soldierSelectionContainer.transform.parent = AstarPath.Instance.SoldierSelectionContainer;
        this.soldierSelectionContainer.transform.localScale = Vector3.one;
        this.soldierSelectionContainer.transform.localPosition = new Vector3(-540f, -290f, 0f);

        this.soldiers = new Dictionary<string, Transform>();
    }
}
