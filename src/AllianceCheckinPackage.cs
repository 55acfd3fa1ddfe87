/*
 * One check-in reward package, with a fixed id set by SetId. Refresh derives its status from the
 * check-in info and sets the pick button's label, collider and active sprite. It also sets the
 * package's reward text, title and icon. Clicking the button asks AllianceDataStore to pick this
 * id.
 */
using UnityEngine;

public class AllianceCheckinPackage : MonoBehaviour
{
    private int id;

    private Transform pickBtn;
    private UISprite sprite;
    private UILabel amountLabel;
    private UILabel titleLabel;

    private GameObject btn_Ava;
    private GameObject btn_DisAva;

    private AllianceConsts.AlliancePackageStatus status;

    void Awake()
    {
        pickBtn = transform.Find("PickBtn");
        amountLabel = transform.Find("Amount").GetComponent<UILabel>();
        titleLabel = transform.Find("Title").GetComponent<UILabel>();
        sprite = transform.Find("Sprite").GetComponent<UISprite>();
        UIEventManager.RegisterClickEvent(pickBtn.GetFullPath(), PickReward);

        btn_Ava = pickBtn.Find("Btn_Avaliable").gameObject;
        btn_DisAva = pickBtn.Find("Btn_DisAvaliable").gameObject;
    }

    public void Refresh(AllianceCheckinInfo info)
    {
        // Picked takes precedence over CanPick. With RewardLevel 2 and PickLevel [1], package 1 is
        // Picked, package 2 is CanPick, and packages 3 and 4 are NotEnough.
        if (info.PickLevel.Contains(id))
        {
            status = AllianceConsts.AlliancePackageStatus.Picked;
        }
        else if (info.RewardLevel >= id)
        {
            status = AllianceConsts.AlliancePackageStatus.CanPick;
        }
        else
        {
            status = AllianceConsts.AlliancePackageStatus.NotEnough;
        }
        pickBtn.Find("Label").GetComponent<UILabel>().text = AllianceConsts.AlliancePackageLabelMap[status];
        // The collider is enabled for CanPick alone; Picked and NotEnough share the disabled look
        // set below.
        pickBtn.GetComponent<BoxCollider>().enabled = status == AllianceConsts.AlliancePackageStatus.CanPick;
        switch (status)
        {
            case AllianceConsts.AlliancePackageStatus.CanPick:
                btn_Ava.SetActive(true);
                btn_DisAva.SetActive(false);
                break;
            case AllianceConsts.AlliancePackageStatus.Picked:
            case AllianceConsts.AlliancePackageStatus.NotEnough:
                btn_Ava.SetActive(false);
                btn_DisAva.SetActive(true);
                break;
        }


        // info.Packages must hold this id, or the lookup throws.
        amountLabel.text = LoginRewardDataInfo.GetRewardTipsById( info.Packages[id].RewardId);
        titleLabel.text = string.Format("{0}[00FF00]人签到礼包[-]", info.Packages[id].RewardAmount);

        // In the returned reward entry, index 4 names the atlas asset and index 2 names the sprite
        // inside that atlas.
        var asset = LoginReward.GetRewardValue((int)info.Packages[id].RewardId);
        var atlasObject = AssetManager.GetAsset((string)asset[4]) as GameObject;
        var atlas = atlasObject.GetComponent<UIAtlas>();
        var spriteName = (string)asset[2];
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
    }

    public void SetId(int package)
    {
        id = package;
    }

    private void PickReward(object args)
    {
        AllianceDataStore.PickReward(id);
    }
}
