using System;
using com.game.module.login;
using com.game.module.login.rolecreate;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.rolecreate
{
    /// <summary>
    /// Making the account's first role on a server: a job (1-3, shown by RoleCreateJobInfo), a sex
    /// and a name, a random one of that sex (RoleRandomNameMode) until the player types another;
    /// the create button checks the name and asks LoginControl for the role.
    /// </summary>
    public class RoleCreateView : BaseView<RoleCreateView>
    {
        private RoleCreateJobInfo jobInfo;
        private UIInput inpName;
        private byte job = 1;
        private byte sex = 1;
        private Action opened;

        public override string url
        {
            get { return "UI/RoleCreate/RoleCreateView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// With playCartoon the intro (CartoonView) plays first and opens this view after it;
        /// onOpened runs once this view is open.
        /// </summary>
        public void OpenView(bool playCartoon, Action onOpened)
        {
            if (playCartoon)
            {
                Singleton<CartoonView>.Instance.OpenView();
                return;
            }
            opened = onOpened;
            OpenView();
        }

        protected override void Init()
        {
            jobInfo = new RoleCreateJobInfo();
            jobInfo.buildView(FindChild("jobInfo"));
            inpName = FindInChild<UIInput>("name");
            for (int i = 1; i <= 3; i++)
            {
                byte value = (byte)i;
                FindInChild<Button>("jobs/" + i).onClick = (obj) => { SetJob(value); };
            }
            for (int i = 1; i <= 2; i++)
            {
                byte value = (byte)i;
                FindInChild<Button>("sex/" + i).onClick = (obj) => { sex = value; RandomName(); };
            }
            FindInChild<Button>("btn_create").onClick = CreateOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            SetJob(job);
            Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(RandomName);
            if (opened != null)
            {
                Action callback = opened;
                opened = null;
                callback();
            }
        }

        private void SetJob(byte value)
        {
            job = value;
            jobInfo.SetJob(job);
        }

        private void RandomName()
        {
            inpName.value = Singleton<RoleRandomNameMode>.Instance.getRandomName(sex);
        }

        private void CreateOnClick(GameObject obj)
        {
            string name = Singleton<RoleRandomNameMode>.Instance.CheckName(inpName.value.Trim());
            if (name == string.Empty)
            {
                return;
            }
            Singleton<LoginControl>.Instance.CreateRole(name, sex, job);
        }
    }
}
