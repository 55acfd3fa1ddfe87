/*
 * Spawns landing smoke at one of three child points. On the third landing it also creates a fixed
 * squad of donated soldiers, all sent to the same target.
 */
using UnityEngine;

public class VanguardAnim : MonoBehaviour 
{
	public void PlayLandingEffect(int index)
	{
		string effectPath = "Effect/n004_stayingSmoke.prefab";
			// Index 1, 2 or 3 picks child n004, n005 or n006, and each smoke copy is destroyed
			// after 5 seconds. Other indexes spawn no smoke.
			switch(index)
		{
		case 1:
			GameObject smoke1 = (GameObject)AssetManager.GetAsset(effectPath);
			GameObject Effect1 = (GameObject)Instantiate(smoke1, this.transform.Find("n004").position, Quaternion.identity);
			Destroy(Effect1, 5f);
			break;
		case 2:
			GameObject smoke2 = (GameObject)AssetManager.GetAsset(effectPath);
			GameObject Effect2 = (GameObject)Instantiate(smoke2, this.transform.Find("n005").position, Quaternion.identity);
			Destroy(Effect2, 5f);
			break;
		case 3:
			GameObject smoke3 = (GameObject)AssetManager.GetAsset(effectPath);
			GameObject Effect3 = (GameObject)Instantiate(smoke3, this.transform.Find("n006").position, Quaternion.identity);
			Destroy(Effect3, 5f);
			break;

		}
		// Index 3 also adds 16 soldiers at the origin: 5 of s001 at level 3, then 3 of s002, 3 of
		// s003 and 5 of s004 at level 2. All are ordered to (25, 25).
		if(index == 3)
		{
			// HP is looked up once per type and level and shared by that type's soldiers.
			string s001 = UtilString.GetIdFromTypeLevel("s001",3);
			int hpval1 = ArmyNatureInfo.GetSoldierHp(s001);
			for(int i = 0; i < 5;i++)
			{
				// Ids use a random number from 0 to 9999, so two soldiers can get the same id.
				Soldier soldier = SoldierUtil.NewDonateSoldier("Dummy_" + UnityEngine.Random.Range(0, 10000), "s001", 3, hpval1,
                    new Vector2(0, 0), 0);
                soldier.GiveMoveOrder(new Vector2(25, 25), false);
         
			}
			string s002 = UtilString.GetIdFromTypeLevel("s002",2);
			int hpval2 = ArmyNatureInfo.GetSoldierHp(s002);
			for(int i = 0; i < 3;i++)
			{
				Soldier soldier = SoldierUtil.NewDonateSoldier("Dummy_" + UnityEngine.Random.Range(0, 10000), "s002", 2,hpval2,
                    new Vector2(0, 0), 0);
                soldier.GiveMoveOrder(new Vector2(25, 25), false);
               
			}
			string s003 = UtilString.GetIdFromTypeLevel("s003",2);
			int hpval3 = ArmyNatureInfo.GetSoldierHp(s003);
			for(int i = 0; i < 3;i++)
			{
				Soldier soldier = SoldierUtil.NewDonateSoldier("Dummy_" + UnityEngine.Random.Range(0, 10000), "s003", 2,hpval3,
                    new Vector2(0, 0), 0);
                soldier.GiveMoveOrder(new Vector2(25, 25), false);
          
			}
			string s004 = UtilString.GetIdFromTypeLevel("s004",2);
			int hpval4 = ArmyNatureInfo.GetSoldierHp(s004);
			for(int i = 0; i < 5;i++)
			{
				Soldier soldier = SoldierUtil.NewDonateSoldier("Dummy_" + UnityEngine.Random.Range(0, 10000), "s004", 2,hpval4,
                    new Vector2(0, 0), 0);
                soldier.GiveMoveOrder(new Vector2(25, 25), false);
            
			}
		}
	}

}
