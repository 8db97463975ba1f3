/*
 * Places one reward marker on a vertical points track. Init must run first to cache the object and
 * its three labels; SetInfo then shows the marker, fills the labels and moves it up in proportion
 * to point over maxPoint.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.GuildRift;

namespace Assets.Scripts.com.game.module.GuildRift
{
    class RiftRewardInfo
    {
        private GameObject go;
        private UILabel labLevel;
        private UILabel labReward;
        private UILabel labPoint;
        /// <summary>
        /// Five level names, looked up once when the instance is built; SetInfo's index must be 0
        /// to 4.
        /// </summary>
        private string[] levelStr = { LanguageManager.GetWord("GuildRiftView_500"), LanguageManager.GetWord("GuildRiftView_600"), LanguageManager.GetWord("GuildRiftView_700"), LanguageManager.GetWord("GuildRiftView_800"),LanguageManager.GetWord("GuildRiftView_900") };

        private float startPosY=-55;
        private float length=295;
        public RiftRewardInfo()
        {
        }

        public void Init(GameObject obj)
        {
            go = obj;

            labLevel = NGUITools.FindInChild<UILabel>(go, "level");
            labReward = NGUITools.FindInChild<UILabel>(go, "reward");
            labPoint = NGUITools.FindInChild<UILabel>(go, "point");
        }

        public void SetInfo(int index,uint multi,uint point ,uint maxPoint)
        {
            go.SetActive(true);
            labLevel.text = levelStr[index];
            labReward.text = string.Format(LanguageManager.GetWord("GuildRiftView_1000"), multi);
            labPoint.text = point.ToString();
            // For example, point 50 of maxPoint 100 gives 0.5 × 295 − 55 = 92.5, so the marker
            // sits halfway up the 295-unit track above y −55.
            float y = (float)point*1.0f / (float)maxPoint * length  + startPosY;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, y, go.transform.localPosition.z);
        }
    }
}
