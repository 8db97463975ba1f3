/*
 * Shows two pet equipment tips side by side: the bag item on the left and the piece worn in the
 * same slot on the right. OpenView takes the bag item, its bag item id and the pet, asks
 * TrumpEquipMode for the equipment worn in that slot, and then opens. HandleAfterOpenView gives
 * each tip an openCallBack that moves it under "left" or "right", then opens both. The left tip is
 * the shared PetEquipTipsView singleton and the right one is a private instance made in Init.
 * Closing or clearing this view closes both tips, destroys the private one and drops both
 * references.
 */
using com.game.data;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Trump;

class PetEquipTipsCompareView : BaseView<PetEquipTipsCompareView>
{
    private PetEquipTipsView bagEquipTips;
    private PetEquipTipsView petEquipTips;
    //槽位
    SysItemVo bagGood;
    uint itemId;
    uint petGoodsId;
    uint trumpId;

    public override string url
    {
        get { return "UI/Tips/PetEquipTips/PetEquipTipsCompareView.assetbundle"; }
    }
    public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    protected override void Init()
    {
        bagEquipTips = Singleton<PetEquipTipsView>.Instance;
        // A separate instance is needed because the singleton is already used for the left tip.
        petEquipTips = new PetEquipTipsView();
    }
    public void OpenView(SysItemVo _bagGood, uint itemId, PCustomDataType.PTrump _curTrump)
    {
        bagGood = _bagGood;//获取背包装备信息
        trumpId = _curTrump.id;
        this.itemId = itemId;
        // The slot comes from the bag item's subtype. The id of the equipment worn there becomes
        // the right tip's goods id.
        petGoodsId = (uint)Singleton<TrumpEquipMode>.Instance.GetPetEquip(_curTrump, bagGood.subtype).id;//获取已经装备信息
        base.OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        // Both callbacks are set before OpenViewById. Each tip then runs its callback inside its
        // own HandleAfterOpenView, once its object exists, and clears it.
        bagEquipTips.openCallBack = delegate()
        {
            bagEquipTips.gameObject.transform.parent = FindChild("left").transform;
            bagEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        petEquipTips.openCallBack = delegate()
        {
            petEquipTips.gameObject.transform.parent = FindChild("right").transform;
            petEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        // The right tip gets bag item id 0 and the BagShowCompare state. That state hides its
        // action buttons and shows its current-equipment label.
        petEquipTips.OpenViewById(trumpId, petGoodsId, 0, EquiptTipsState.BagShowCompare);
        // BagShow falls to the default branch of UpdateBtnGroup, which shows the equip button for
        // the bag item.
        bagEquipTips.OpenViewById(trumpId, (uint)bagGood.id, itemId, EquiptTipsState.BagShow);
    }
    protected override void HandleBeforeCloseView()
    {
        ClearAll();
    }
    public override void Clear()
    {
        ClearAll();
        base.Clear();
    }
    private void ClearAll()
    {
        if (petEquipTips != null)
        {
            if (petEquipTips.IsOpened)
            {
                // PetEquipTipsView.CloseView redirects to this compare view whenever it is open,
                // so BaseCloseView is used to close the tip itself.
                petEquipTips.BaseCloseView();
            }
            petEquipTips.Clear();
            petEquipTips.Destroy();
            petEquipTips.DestoryHelp();
            petEquipTips = null;
        }
        if (bagEquipTips != null)
        {
            if (bagEquipTips.IsOpened)
            {
                bagEquipTips.BaseCloseView();
            }
            // The shared singleton is closed but not destroyed, because it is also reached through
            // Singleton elsewhere.
            bagEquipTips = null;
        }
        bagGood = null;
    }
}
