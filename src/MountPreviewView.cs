/*
 * Shows one mount at its three grades. Each slot has the player's own character model riding it, a
 * ride or dismount button and a speed bonus. OpenView stores the mount row, the unlocked grade and
 * the ridden grade before the base open, and Init reads them to build the slots and then load the
 * models. The view listens for mount list updates and runs Init again when this mount's unlocked
 * or ridden grade changes. Clear disposes of the models it created.
 */
using System.Collections.Generic;

using UnityEngine;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.Role;
using com.game.vo;
using PCustomDataType;

public class MountPreviewView : BaseView<MountPreviewView>
{
    public override string url
    {
        get { return "UI/Mount/MountPreviewView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override bool isDestroy { get { return true; } }

    /// <summary>
    /// Mount row, highest unlocked grade, and grade currently ridden (0 when not riding). Set by
    /// OpenView and by list updates.
    /// </summary>
    private SysMount mount;
    private byte grade;
    private byte onGrade;

    protected override void Init()
    {
        this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

        
        // Slots guard0 to guard2 stand for grades 1 to 3. Slot i is unlocked when grade > i, so
        // grade 2 unlocks slots 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            GameObject root = FindChild("guard" + i);
            modelPoints[i] = root.FindChild("model");
            Button btn = root.FindInChild<Button>("btn_on");
            btn.isEnabled = grade > i;
            // curGrade and on are fresh locals on each pass, so each click handler keeps the
            // values of its own slot.
            byte curGrade = (byte)(i + 1);
            bool on = onGrade == curGrade;
            btn.label.text = on ? LanguageManager.GetWord("MountPreviewView_100") : LanguageManager.GetWord("MountPreviewView_200");
            // Clicking the grade already ridden sends 0 to dismount; any other slot sends its own
            // grade.
            btn.onClick = delegate(GameObject o) { Singleton<MountControl>.Instance.MountRide(mount.id, on ? (byte)0 : curGrade); };
            root.FindChild("lab_active").SetActive(grade > i);
            root.FindChild("lab_starDesc").SetActive(grade <= i);
            // speed is divided by 100 in integer math, so 1550 shows +15%.
            root.FindInChild<UILabel>("lab_speed").text = string.Format("+{0}%", mount.speed[i] / 100);
        }
        // Slots whose model still exists are skipped, so running Init again does not build them
        // twice.
        loadRoleModel();


    }

    /// <summary>
    /// Disposes of each model and clears its slot, so the next loadRoleModel builds new ones.
    /// </summary>
    public override void Clear()
    {
        for(int j = 0;j < RoleModels.Length;j++)
        {
            if (RoleModels[j] != null)
            {
                RoleModels[j].Dispose();
                RoleModels[j] = null;
            }
        }
    }
    public void OpenView(SysMount mount, byte grade,byte onGrade)
    {
        this.mount = mount;
        this.grade = grade;
        this.onGrade = onGrade;
        base.OpenView();
    }

    GameObject[] modelPoints = new GameObject[3];
    RoleDisplay[] RoleModels = new RoleDisplay[3];
    private void loadRoleModel()
    {
        for (int i = 0; i < RoleModels.Length; i++)
        {
            // A slot is rebuilt only when it has no model or its model's base object is gone.
            if (RoleModels[i] == null || RoleModels[i].GoBase == null)
            {
                // rd and modelPoint are locals for this pass, so the load callback places the
                // model in the right slot.
                var rd = RoleModels[i] = new RoleDisplay();
                var modelPoint = modelPoints[i];
                // The load callback destroys the loaded object if the view has closed by then;
                // otherwise it places the model in its slot.
                rd.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0,
                    delegate(GameObject go) { if (IsOpened == false && go != null) { GameObject.Destroy(go); return; } LoadRoleCallBack(rd, modelPoint); }, 1);
                Singleton<MountMode>.Instance.DoMountRadio(mount.id, rd.GetVo());
                // Slot i rides the mount at grade i + 1, with the ratio DoMountRadio stored in the
                // model's vo.
                rd.ChangeMount(mount.id, (byte)(i + 1), 0, rd.GetVo().MountRatio);
            }
        }

    }

    /// <summary>
    /// Puts the model at the slot's origin at unit scale, turned 225 degrees about the up axis and
    /// on the TopUI layer. It also disables the cloth collider and hides every child of the cloth.
    /// </summary>
    public void LoadRoleCallBack(RoleDisplay RoleModel, GameObject modelPoint)
    {
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.SetLayer(LayerMask.NameToLayer("TopUI"));
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            RoleModel.GoBase.transform.localScale = Vector3.one;
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    /// <summary>
    /// Reacts only to UPDATE_MOUNTLIST, whose parameter is the whole list. The unlocked grade is
    /// worked out again from the mount's star through GetGradeFromStar.
    /// </summary>
    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        if (code == MountMode.UPDATE_MOUNTLIST)
        {
            List<PMount> mounts = param as List<PMount>;
            PMount mountP = mounts.Find(delegate(PMount tmd) { return tmd.mountId == mount.id; });
            if (mountP != null)
            {
                byte oldLevel = onGrade;
                byte oldRank = grade;
                onGrade = mountP.grade;
                grade = MountMode.GetGradeFromStar(mountP.mountId, mountP.star);
                if (oldLevel != onGrade || oldRank != grade)
                    Init();
            }
        }
        
    }
}
