using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// One row of the flower log, a copy of the list's template row (templateGo, set by
    /// FlowerLogView): who, how many flowers, and when.
    /// </summary>
    public class FlowerLogItem
    {
        public static GameObject templateGo;
        public GameObject gameObject;
        private UILabel labName;
        private UILabel labNum;
        private UILabel labTime;

        public FlowerLogItem()
        {
            gameObject = (GameObject)Object.Instantiate(templateGo);
            gameObject.SetActive(true);
            labName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            labNum = NGUITools.FindInChild<UILabel>(gameObject, "num");
            labTime = NGUITools.FindInChild<UILabel>(gameObject, "time");
        }

        /// <summary>Shows the log, or clears the row for null.</summary>
        public void SetItemInfo(PFlowerLog log)
        {
            labName.text = log == null ? string.Empty : log.player.name;
            labNum.text = log == null ? string.Empty : log.num.ToString();
            labTime.text = log == null ? string.Empty : log.presentTime.GetTimemmddHhmm();
        }
    }
}
