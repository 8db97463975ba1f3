/*
 * Fills the job description panel on role creation. Init finds the title sprite, the description
 * label and the attribute sprite, and SetJob then sets all three from three parallel arrays using
 * the same index.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login
{
    public class RoleCreateJobInfo : SimpleView
    {
        private UISprite title;

        private UILabel lab_desc;

        private UISprite attr;

        private string[] titleImgs = { "jianshitu", "fashitu", "ciketu" };

        private string[] attrImgs = { "miaoshu_zhanshi", "miaoshu_fashi", "miaoshu_cike" };

        /// <summary>
        /// These texts are looked up through LanguageManager once, when the view object is built,
        /// so they stay in the language that was loaded at that moment.
        /// </summary>
        private string[] descArr = { LanguageManager.GetWord("RoleCreateJobInfo_100"), 
                                       LanguageManager.GetWord("RoleCreateJobInfo_200"), 
                                       LanguageManager.GetWord("RoleCreateJobInfo_300") };

        protected override void Init()
        {
            title = FindInChild<UISprite>("title");
            lab_desc = FindInChild<UILabel>("desc");
            attr = FindInChild<UISprite>("img_attr");
        }

        public void SetJob(int job)
        {
            // Job numbers start at 1 and the arrays at 0, so job 2 selects the second entry of
            // every array; only jobs 1 to 3 fall inside the arrays.
            int i = job - 1;
            title.spriteName = titleImgs[i];
            lab_desc.text = descArr[i];
            attr.spriteName = attrImgs[i];
        }
    }
}
