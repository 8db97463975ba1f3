/*
 * Fills three slots, top1 to top3, from KingWarMode, as chosen by the type given on opening: the
 * qualifying ranking's names and scores, or the finals' first three with names and levels. A slot
 * with no entry gets blank labels and no model. The model flag set through SetModeVisible is kept,
 * so it also governs the models drawn on the next opening.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The king war's first three: of the qualifying ranking (rank: name and score) or of the
    /// finals (finals: name and level), each slot with its model; other screens hide the models
    /// while they cover this one (SetModeVisible).
    /// </summary>
    public class KingWarTop3View : BaseView<KingWarTop3View>
    {
        private KingWarTop3Type type;
        private GameObject[] tops;
        private bool modelVisible = true;

        public override string url
        {
            get { return "UI/KingWar/KingWarTop3View.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            tops = new GameObject[3];
            for (int i = 0; i < tops.Length; i++)
            {
                // Slot i is child top(i+1): index 0 finds top1.
                tops[i] = FindChild("top" + (i + 1));
            }
        }

        public void OpenView(KingWarTop3Type type)
        {
            this.type = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            KingWarMode mode = Singleton<KingWarMode>.Instance;
            for (int i = 0; i < tops.Length; i++)
            {
                string name = null;
                string value = null;
                if (type == KingWarTop3Type.rank && i < mode.PrimaryRankInfo.list.Count)
                {
                    PKwQualifyRank role = mode.PrimaryRankInfo.list[i];
                    name = role.name;
                    value = role.score.ToString();
                }
                else if (type == KingWarTop3Type.finals && i < mode.FinalsTop3Info.list.Count)
                {
                    PKwFinalRole role = mode.FinalsTop3Info.list[i].role;
                    name = role.name;
                    // Level is shown with a "Lv." prefix, so level 45 reads Lv.45.
                    value = "Lv." + role.lvl;
                }
                NGUITools.FindInChild<UILabel>(tops[i], "name").text = name ?? string.Empty;
                NGUITools.FindInChild<UILabel>(tops[i], "value").text = value ?? string.Empty;
                // A model shows only for a filled slot and only while models are allowed; with two
                // finalists, the third slot stays empty and has no model.
                NGUITools.SetActive(NGUITools.FindChild(tops[i], "model"), name != null && modelVisible);
            }
        }

        public void SetModeVisible(bool visible)
        {
            modelVisible = visible;
            // Before Init the slots are not found yet, so only the flag is stored and the next
            // opening applies it.
            if (tops == null)
            {
                return;
            }
            foreach (GameObject top in tops)
            {
                NGUITools.SetActive(NGUITools.FindChild(top, "model"), visible);
            }
        }
    }
}
