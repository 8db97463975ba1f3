/*
 * Holds the settings for one floating head-info label as public fields, each set once from the
 * constructor. isCrit is false unless the caller passes it.
 */
namespace com.game.Public.Hud
{
    using UnityEngine;

    public class HeadInfoItemVO
    {
        public string value;
        public Vector3 startPosition;
        public int dir;
        public HeadInfoItemType type;
        public float totalShowTime;
        public int labelSize;
        public bool isCrit;

        public HeadInfoItemVO(string value, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime, int labelSize, bool isCrit = false)
        {
            this.value = value;
            this.startPosition = startPosition;
            this.dir = dir;
            this.type = type;
            this.totalShowTime = totalShowTime;
            this.labelSize = labelSize;
            this.isCrit = isCrit;
        }
    }
}
