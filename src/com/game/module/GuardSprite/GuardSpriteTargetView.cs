/*
 * Builds two bonus summaries from the target table. Type-1 rows are checked against the summed
 * levels of active guards, and all other rows against the number of active guards. The table is
 * walked from last to first, so the first met row found fills the current label, and the following
 * row fills the next label. Index Count/2 is treated as the boundary between the level section and
 * the count section.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuardSprite {
    class GuardSpriteTargetView : BaseView<GuardSpriteTargetView>
    {
        //精灵图鉴升级功能

        private UILabel lvlCurAtt;
        private UILabel lvlNexAtt;
        private UILabel lvlNex;
        private UILabel spCurAtt;
        private UILabel spNexAtt;
        private UILabel spNex;
        public override string url { get { return "UI/GuardSprite/GuardSpriteTargetView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init() {
            FindInChild<Button>("btn_close").onClick = (o) => CloseView();
            lvlCurAtt = this.FindInChild<UILabel>("lvlinfo/curAtt");
            lvlNexAtt = this.FindInChild<UILabel>("lvlinfo/nextAtt");
            lvlNex = this.FindInChild<UILabel>("lvlinfo/next");
            spCurAtt = this.FindInChild<UILabel>("spiritinfo/curAtt");
            spNexAtt = this.FindInChild<UILabel>("spiritinfo/nextAtt");
            spNex = this.FindInChild<UILabel>("spiritinfo/next");
        }
        protected override void HandleAfterOpenView() {
            List<SysGuardTargetVo> targetVoList = BaseDataMgr.instance.GetDataListByType<SysGuardTargetVo>();
            // With active guard levels 3, 5 and 2, guardLvl is 10 and guardCounte is 3.
            int guardCounte = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Count;
            uint guardLvl = 0;
            foreach (PCustomDataType.PGuard pg in Singleton<GuardSpriteMode>.Instance.guardInfo.activeList) {
                guardLvl += pg.lvl;
            }
            // These defaults stay in place when no threshold in the section is met.
            lvlCurAtt.text = "[8f602f]" + LanguageManager.GetWord("GuardSpriteTargetView_100");
            spCurAtt.text = "[8f602f]" + LanguageManager.GetWord("GuardSpriteTargetView_200");
            string lvl = string.Empty;
            string sp = string.Empty;
            // While lvl or sp is empty, no row of that section has matched yet. Assigning the
            // next-target text also makes it non-empty, so lower rows never overwrite it.
            for (int i = targetVoList.Count - 1; i >= 0; i--) {
                SysGuardTargetVo vo = targetVoList[i];
                if (vo.type == 1) {
                    bool nextFlag = false;
                    int j = i + 1;
                    if (string.IsNullOrEmpty(lvl) && guardLvl >= vo.need) {
                        lvl = "[8f602f]" + LanguageManager.GetWord("GuardSpriteTargetView_300") + "[4e321e]" + vo.need + "\n";
                        foreach (uint[] att in vo.attr) {
                            lvl += VoUtils.RoleAttrFormat((PropertyConst)(int)(att[0]), att[2], true, true, false, "+") + "\n";
                        }
                        lvlCurAtt.text = lvl;
                        // A met row at or after Count/2 - 1 is the last level row, so the next
                        // labels are hidden. With Count 8, a match at row 2 shows row 3 as next,
                        // while a match at row 3 hides the next labels.
                        if (i >= targetVoList.Count / 2 - 1) {
                            NGUITools.SetActive(lvlNexAtt, false);
                            NGUITools.SetActive(lvlNex, false);
                        } else {
                            nextFlag = true;
                        }
                    }
                    // Reaching row 0 with no match shows row 0 itself as the next target.
                    if (string.IsNullOrEmpty(lvl) && i == 0) {
                        j = i;
                        nextFlag = true;
                    }
                    if (nextFlag) {
                        NGUITools.SetActive(lvlNexAtt, true);
                        NGUITools.SetActive(lvlNex, true);
                        vo = targetVoList[j];
                        lvl = LanguageManager.GetWord("GuardSpriteTargetView_400") + vo.need + "\n";
                        foreach (uint[] att in vo.attr) {
                            lvl += VoUtils.RoleAttrFormat((PropertyConst)(int)(att[0]), att[2], false, true, false, "+") + "\n";
                        }
                        lvlNexAtt.text = lvl;
                    }
                } else {
                    bool nextFlag = false;
                    int j = i + 1;
                    if (string.IsNullOrEmpty(sp) && guardCounte >= vo.need) {
                        sp = "[8f602f]" + LanguageManager.GetWord("GuardSpriteTargetView_500") + "[4e321e]" + vo.need + "\n";
                        foreach (uint[] att in vo.attr) {
                            sp += VoUtils.RoleAttrFormat((PropertyConst)(int)(att[0]), att[2], true, true, false, "+") + "\n";
                        }
                        spCurAtt.text = sp;
                        // For the count section, only the final table row hides the next labels.
                        if (i == targetVoList.Count - 1) {
                            NGUITools.SetActive(spNexAtt, false);
                            NGUITools.SetActive(spNex, false);
                        } else {
                            nextFlag = true;
                        }
                    }
                    // If no count row has matched by index Count/2, that row is shown as the next
                    // target.
                    if (string.IsNullOrEmpty(sp) && i == targetVoList.Count / 2) {
                        j = i;
                        nextFlag = true;
                    }
                    if (nextFlag) {
                        NGUITools.SetActive(spNexAtt, true);
                        NGUITools.SetActive(spNex, true);
                        vo = targetVoList[j];
                        sp = LanguageManager.GetWord("GuardSpriteTargetView_600") + vo.need + "\n";
                        foreach (uint[] att in vo.attr) {
                            sp += VoUtils.RoleAttrFormat((PropertyConst)(int)(att[0]), att[2], false, true, false, "+") + "\n";
                        }
                        spNexAtt.text = sp;
                    }
                }
            }
        }
    }
}
