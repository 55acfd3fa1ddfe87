/*
 * Shows and hides the army command menu and passes its buttons on to the shared soldier selection.
 * The menu is created once and kept in a static field. Open and Close swap between the show and
 * hide animations and the four button effects, and isopen records which of them ran last. Each
 * command button sets one command state on every selected soldier.
 */
using System.Collections.Generic;

using UnityEngine;
#pragma warning disable 219

public class EvpArmyMenu : MonoBehaviour {
    private static Transform menuTransform = null;
    private static Vector3 tweenFromPos = new Vector3(0, -250, 0);
    private static Vector3 tweenToPos = new Vector3(0, 0, 0);
    private static float tweenDuation = 0.2f;
    private static bool isopen = false;

    public static void Open()
    {
        if (menuTransform == null)
        {
            menuTransform = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", "EvpArmyMenu", "UI/Panels/ArmyMenu");
        }

        menuTransform.gameObject.SetActive(true);
        menuTransform.localPosition = tweenToPos;

        // Both clips are set to double speed on every open.
        menuTransform.gameObject.animation["uipanelhidein05"].speed = 2;
        menuTransform.gameObject.animation["uipanelshowin05"].speed = 2;

        menuTransform.gameObject.animation.Stop();
        menuTransform.gameObject.animation.Play("uipanelshowin05");

        // Each button gets a delay 0.05 larger than the one before, from 0.05 to 0.2, together
        // with its index from 1 to 4.
        menuTransform.FindChild("Btn1").gameObject.GetComponent<ArmyButton>().PlayEffect(0.05f,1);
        menuTransform.FindChild("Btn2").gameObject.GetComponent<ArmyButton>().PlayEffect(0.1f,2);
        menuTransform.FindChild("Btn3").gameObject.GetComponent<ArmyButton>().PlayEffect(0.15f,3);
        menuTransform.FindChild("Btn4").gameObject.GetComponent<ArmyButton>().PlayEffect(0.2f,4);
        isopen = true;
    }
	
	public static void Close()
	{
		if (menuTransform == null)
			return;
        // A menu that is not open is simply deactivated. An open menu stays active while the hide
        // animation plays.
        if (!isopen)
        {
            menuTransform.gameObject.SetActive(false);
            return;
        }
        isopen = false;

        menuTransform.gameObject.animation.Stop();
        menuTransform.gameObject.animation.Play("uipanelhidein05");
        menuTransform.FindChild("Btn1").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.FindChild("Btn2").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.FindChild("Btn3").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.FindChild("Btn4").gameObject.GetComponent<ArmyButton>().DePlayEffect();
	}

    public static void OnBtnWaitCommand(object args)
    {
        List<Soldier> ss = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier s in ss) {
            s.SetCommandState(SoldierCommandState.WaitCommand);
        }
    }

    public static void OnBtnDefense(object args)
    {
        List<Soldier> ss = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier s in ss) {
            s.SetCommandState(SoldierCommandState.Defense);
        }
    }

    public static void OnBtnAttack(object args)
    {
        List<Soldier> ss = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier s in ss) {
            s.SetCommandState(SoldierCommandState.Attack);
        }
    }

    public static void OnBtnCancel(object args)
    {
        // Cancel removes the selection markers before the menu hides.
        EvpArmy.UnselectAllSoldiers();
        Close();
    }

    public static void Clear()
    {
        // After the destroy takes effect, Unity's overloaded null check treats the object as null,
        // so a later Open builds a new menu.
        if (menuTransform != null)
            GameObject.Destroy(menuTransform.gameObject);
    }
}
