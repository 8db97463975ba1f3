/*
 * Drives a marriage dialog that handles several cases, picked by the type passed to OpenView(byte,
 * ...). Type 1 for a married player, and type 2 with requestType 2, never open the panel. In those
 * two cases a confirm alert is shown, and its answer goes straight to MarryControl as a divorce
 * call or a request answer. In every other case the type, name and id are stored and the base
 * OpenView runs. HandleAfterOpenView then hides buttons by type and, when a host panel was given,
 * embeds the view in it. Propose asks for a priced confirmation before CallPropose; agree and
 * refuse answer a request of kind 1.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.Public.Confirm;

namespace com.game.module.marry
{
    public class MarryProposeView : BaseView<MarryProposeView>
    {

        private Button btn_propose;

        private Button btn_refuse;

        private Button btn_agree;
        private Button btn_list;
        private Button btn_close;

        /// <summary>
        /// Set by OpenView and read in HandleAfterOpenView: 1 hides agree and refuse, 2 shows the
        /// answer layout, and other values change no button there.
        /// </summary>
        private byte type = 0;

        private string marryName;
        private ulong marryId;
        private UILabel desc;

        /// <summary>
        /// When non-null, the view is reparented under this panel instead of standing alone; it is
        /// overwritten on every OpenView(byte, ...) call and is null by default.
        /// </summary>
        private UIPanel parent;
        public MarryProposeView()
        {
        }
        public override string url
        {
            get { return "UI/Marry/MarryPropose.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 110;
            }
        }


        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject obj)
            {
                CloseView();

            };

            btn_propose = FindInChild<Button>("btn_propose");
            btn_propose.onClick = Propose;

            btn_refuse = FindInChild<Button>("btn_refuse");
            btn_refuse.onClick = delegate(GameObject obj)
            {
                AnwserRequest(false);
            };

            btn_agree = FindInChild<Button>("btn_agree");
            btn_agree.onClick = delegate(GameObject obj)
            {
                AnwserRequest(true);
            };

            btn_list = FindInChild<Button>("btn_list");
            btn_list.onClick = delegate(GameObject obj)
            {
                Singleton<MarryNameListView>.Instance.OpenView();
            };


            desc = FindInChild<UILabel>("desc");
        }

        private void AnwserRequest(bool isAgree)
        {
            // Request kind 1 is answered here; kind 2 is answered from the alert in OpenView
            // instead.
            Singleton<MarryControl>.Instance.AnwserRequest(1, marryId, isAgree);
            CloseView();



        }

        private void Propose(GameObject obj)
        {

            // Nothing happens until a target is known: marryId stays 0 until SetMarryName or
            // OpenView supplies one.
            if (marryId > 0)
            {

                // Price row 4501 supplies the diamond cost; its first entry is put into the
                // confirm text after the coloured target name.
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4501u);

                var consumeDiamond = priceVo.diam;
                string msg = string.Format(LanguageManager.GetWord("MarryProposeView_100"),
                String.Format("[1094e9]{0}[-]", marryName), string.Format("[FED600]{0}[-]", consumeDiamond[0] + LanguageManager.GetWord("MarryProposeView_200")));

                // The proposal is sent only if OK is pressed; cancelling sends nothing and leaves
                // the view open.
                ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", delegate()
                    {
                        Singleton<MarryControl>.Instance.CallPropose(marryId);
                    }, NGUIText.Alignment.Automatic);


            }

        }

        public void SetMarryName(string marryName, ulong marryId)
        {
            // btn_list is assigned in Init, so this must be called after the view has been
            // initialized.
            btn_list.label.text = marryName;
            this.marryName = marryName;
            this.marryId = marryId;
        }

        protected override void HandleAfterOpenView()
        {
            // Embedded mode hides the view's own mask and close button and places it at the
            // parent's origin with identity scale and rotation.
            if (parent != null)
            {

                FindChild("mask").SetActive(false);
                btn_close.SetActive(false);

                gameObject.transform.parent = parent.transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localEulerAngles = Vector3.zero;

                // Child panels, inactive ones included, are sorted by current depth and renumbered
                // just above the parent, keeping their order; e.g. parent depth 10 with children 5
                // and 3 gives 3→11 and 5→12.
                UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>(true);

                Array.Sort(panels, (UIPanel a, UIPanel b) =>
                    {
                        return a.depth.CompareTo(b.depth);
                    });

                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].depth = parent.depth + i + 1;
                }
            }

            if (type == 1)
            {
                btn_agree.SetActive(false);
                btn_refuse.SetActive(false);
            }
            else if (type == 2)
            {
                // Type 2 turns the close button back on even when embedding hid it, and swaps the
                // propose controls for the name plus a localized suffix.
                btn_close.SetActive(true);

                btn_list.SetActive(false);

                btn_propose.SetActive(false);

                desc.text = String.Format("[1094e9]{0}[-]", marryName) + LanguageManager.GetWord("MarryProposeView_400");
            }
        }

        /// <summary>
        /// Entry point for the dialog: takes the mode, the other player's name and id, the request
        /// kind and an optional host panel.
        /// </summary>
        public void OpenView(byte type, string marryName = null, ulong marryId = 0, byte requestType = 0, UIPanel parent = null)
        {

            this.parent = parent;
            //离婚
            if (type == 1)
            {
                // An unmarried player falls through here and gets the panel opened like any other
                // type.
                if (MeVo.instance.IsMarry)
                {
                    // Price row 4507 supplies the gold cost; its first entry appears in the
                    // divorce confirmation next to the partner's name.
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507u);

                    var consums = priceVo.gold;
                    string msg = string.Format(LanguageManager.GetWord("MarryProposeView_500"),
                       String.Format("[1094e9]{0}[-]", MeVo.instance.loveName), string.Format("[FED600]{0}[-]", consums[0] + LanguageManager.GetWord("MarryProposeView_600")));

                    ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", delegate()
                    {
                        Singleton<MarryControl>.Instance.CallDivorce(false, MarryControl.DivorceType.Normal);

                    }, NGUIText.Alignment.Automatic);

                    return;
                }

            }
            else if (type == 2 && requestType == 2)
            {
                // Both choices answer with the same requestType and marryId, differing only in the
                // agree flag.
                ConfirmMgr.Instance.ShowSelectOneAlert(String.Format(LanguageManager.GetWord("MarryProposeView_700"), String.Format("[1094e9]{0}[-]", MeVo.instance.loveName)),
                    "SELECT_ONE", delegate()
                    {
                        Singleton<MarryControl>.Instance.AnwserRequest(requestType, marryId, true);
                    }, LanguageManager.GetWord("MarryProposeView_800"), delegate()
                    {
                        Singleton<MarryControl>.Instance.AnwserRequest(requestType, marryId, false);
                    }, LanguageManager.GetWord("MarryProposeView_900"));


                return;
            }

            // These values are stored before the base OpenView runs so HandleAfterOpenView and the
            // buttons can read them.
            this.type = type;

            this.marryName = marryName;
            this.marryId = marryId;


            OpenView();
        }

    }
}
