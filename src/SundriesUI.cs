/*
 * Controls the menu for one selected sundries object in the main city, and a base marker placed
 * under that object. Setting SelectedSundries moves and shows the marker, or hides it when the
 * value is null. Show opens the menu with its animation, highlights the remove button and writes
 * the type's name as the title. The remove button either starts a removal or, after a confirm
 * dialog, cancels one, and RefreshBtnState redraws it from the item's state. Show and the click
 * handlers read selectedSundries, so it must be set first.
 */
using UnityEngine;

public class SundriesUI : MonoBehaviour
{
    public static Transform root = null;
    const string basePrefab = "Building/BuildingBase.prefab";

    static Sundries selectedSundries;
    public static Sundries SelectedSundries
    {
        get { return selectedSundries; }
        set
        {
            selectedSundries = value;
            // The marker moves only for a non-null value; its Guangquan child is switched off on
            // every assignment.
            if (value != null)
            {
                SundriesBase.transform.position = selectedSundries.transform.position;
            }
            SundriesBase.SetActive(value != null);
            UtilUnity.FindChild(SundriesBase.transform, "Guangquan").gameObject.SetActive(false);
        }
    }
    
    static GameObject sundriesBase;
    public static GameObject SundriesBase
    {
        get
        {
            if (sundriesBase == null)
            {
                sundriesBase = Instantiate(AssetManager.GetAsset(basePrefab)) as GameObject;
                // Scaled sixfold once, when it is created.
                sundriesBase.transform.localScale = new Vector3(6f, 6f, 6f);
            }
            return sundriesBase;
        }
    }

    public static void Init()
    {
        root= UIManager.GetOrCreateUIForAnyParent("/UIRoot/Camera/Stretch/StretchPanel", SundriesUIConst.NAME_SUNDRIES_MENU, SundriesUIConst.PATH_PREFAB_SUNDRIES_MENU);
    }

    public static void Show()
    {
        if (Main.GetSceneType() != SceneType.MainCity)
        {
            return;
        }
        ArmyMenu.Close();
        BuildingMenu.Hide();
        MainInfo.HideMainCtrl();

        // The menu is created on the first Show, and again after Clear has destroyed it.
        if (root == null)
        {
            Init();
        }

        root.gameObject.SetActive(true);

        RefreshBtnState();
        // Both panel clips run at double speed; stopping first lets the show clip restart even
        // while the hide clip is playing.
        root.gameObject.animation["uipanelhidein05"].speed = 2f;
        root.gameObject.animation["uipanelshowin05"].speed = 2f;
        root.gameObject.animation.Stop();
        root.gameObject.animation.Play("uipanelshowin05");

        root.Find("Btn_Remove").gameObject.GetComponent<ArmyButton>().PlayEffect(0.1f, 4f);

        root.Find("Name").GetComponent<UILabel>().text = SundriesData.GetValueByKey(selectedSundries.MyInfo.type, "name").ToString();
    }

    public static void RefreshBtnState()
    {
        if (root == null || selectedSundries == null)
        {
            return;
        }

        GameObject loadedObj;

        UIAtlas atlas; 

        GameObject btn = root.Find("Btn_Remove").gameObject;

        Transform fgBtn = btn.transform.Find("Btn_3_Remove");
        UISprite sprite = fgBtn.GetComponent<UISprite>();

        // A state above zero shows the cancel sprite and label with the icon hidden; otherwise the
        // remove look and its icon come back.
        if (selectedSundries.MyInfo.state > 0)
        {
            loadedObj = AssetManager.GetAsset("Atlas/_IconAtlas01.prefab") as GameObject;
            atlas = loadedObj.GetComponent<UIAtlas>();
            sprite.atlas = atlas;
            sprite.spriteName = "quxiaocaozuo";
            
            UtilUnity.FindChild(fgBtn, "icon").gameObject.SetActive(false);
            fgBtn.Find("Label").GetComponent<UILabel>().text = "取消移除";
        }
        else
        {
            loadedObj = AssetManager.GetAsset("Atlas/_BgAtlas04.prefab") as GameObject;
            atlas = loadedObj.GetComponent<UIAtlas>();
            sprite.atlas = atlas;
            sprite.spriteName = "button_info00";
            
            UtilUnity.FindChild(fgBtn, "icon").gameObject.SetActive(true);
            fgBtn.Find("Label").GetComponent<UILabel>().text = "移除";
        }

    }

    public static void Clear()
    {
        // The static fields are not reset here; Unity's null comparison on destroyed objects makes
        // Show and SundriesBase create them again.
        if (root != null)
        {
            Destroy(root.gameObject);
        }
        if (sundriesBase != null)
        {
            Destroy(sundriesBase);
        }
    }

    public static void Close()
    {
        if (root == null)
        {
            return;
        }
        // With nothing selected, Close does nothing, so the hide clip plays only for an open
        // selection.
        if (SelectedSundries == null)
        {
            return;
        }
        root.gameObject.animation.Stop();
        root.gameObject.animation.Play("uipanelhidein05");

        root.Find("Btn_Remove").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        
        SundriesBase.SetActive(false);
        SelectedSundries = null;

    }

    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        // Any click under InfoPanel closes this menu.
        if (evtSender.GetEventFullName().StartsWith("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
        {
            Close();
        }
    }

    public static void OnRemoveBtnClick(object args)
    {
        // These are two separate checks: state 0 sends the remove request, a state above zero asks
        // to confirm before cancelling, and a negative state does neither.
        if (selectedSundries.MyInfo.state == 0)
        {
            selectedSundries.SendRemove();
        }
        if (selectedSundries.MyInfo.state > 0)
        {
            AlertDialog.ShowDialog(OnRemoveStop, null, "提示", "停止移除战争废料？", new string[] { "确定", "取消" }, AlertDialog.Style.Error);
        }
    }
    static void OnRemoveStop(bool isSure, object args)
    {
        if (isSure)
        {
            selectedSundries.SendCancelRemove();
        }
    }
    public static void OnCancelBtnClick(object args)
    {
        Close();
    }
}
