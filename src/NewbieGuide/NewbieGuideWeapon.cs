/*
 * Receives weapon-tutorial commands by method name and drives the weapon system UI for them. The
 * last instance to run Awake is kept in a static field. SendCommand forwards a name with
 * SendMessage to that instance's Cmd* methods, but only while NewbieGuideCtrl reports a running
 * guide.
 */
using UnityEngine;

namespace NewbieGuide
{
    public class NewbieGuideWeapon : MonoBehaviour
    {
        public GameObject elseObject;
        public GameObject elseUnActive;
        static NewbieGuideWeapon mInstance = null;

        void Awake()
        {
            mInstance = this;
        }

        void OnEnable()
        {
            // With no soldier weapons armed, the weapon system is opened. Otherwise elseObject is
            // shown and elseUnActive hidden, each only if assigned.
            var armedWeaons = WeaponSystem.GetWeaponData().GetArmedWeapons(WeaponDataStructure.UseType.Soldier);
            var count = armedWeaons.Count;
            if (count <= 0)
            {
                WeaponSystem.Open();
            }
            else
            {
                if (elseObject != null)
                {
                    elseObject.SetActive(true);
                }
                if (elseUnActive != null)
                {
                    elseUnActive.SetActive(false);
                }
            }
        }

        public static void SendCommand(string CmdName)
        {
            if (NewbieGuideCtrl.IsRunningGuide())
            {
                // SendMessage calls the method whose name equals CmdName on this object's
                // components, e.g. "CmdClickConfirm".
                mInstance.SendMessage(CmdName);
            }
        }

        //是否使用科技代替研究
        public void CmdSelectRmbRes()
        {
            ((WeaponResearch)WeaponSystem.GetCurSubSystem()).ShowSheet(false);
        }
        
        //使用科技代替研究
        public void CmdResOneTime()
        {
            WeaponRpc.C2SGoldResearch(1);
        }


        //武器页面
        public void CmdSelectArmPage()
        {
            WeaponSystem.Open();
            WeaponSystem.ShowSheet(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/Arm"));
        }

        //开启配备界面
        public void CmdOpenWeaponChoose()
        {
            // Open runs first so that GetCurSubSystem is read after opening. The result is cast to
            // WeaponArm and arm slot 1 is clicked.
            WeaponSystem.Open();
            ((WeaponArm)WeaponSystem.GetCurSubSystem()).OnClickArm(1);
        }

        //选择配备第一把武器
        public void CmdChooseFirstWeapon()
        {
            WeaponChoose.Instance.NewbieGuideChooseWeapon(1);
        }

        //确认按钮
        public void CmdClickConfirm()
        {
            WeaponChoose.Instance.NewbieGuideConfirm();
        }

        //关闭武器系统
        public void CmdCloseWeaponSys()
        {
            WeaponSystem.Close();
        }

        public void CmdShowMission()
        {
        }
    }
}
