namespace com.game.autoroad
{
    /// <summary>
    /// Where an automatic walk goes: a map, a tile position on it (x, y in tiles), and what is
    /// there (targetId of kind targetType: "n" an NPC, ...), with what to do on arrival (action).
    /// </summary>
    public class RunPathVo
    {
        public uint MapId;
        public float x;
        public float y;
        public string targetId;
        public string targetType;
        public int action;

        public RunPathVo(uint mapId, float x = 0, float y = 0, string targetId = null, string targetType = null, int action = 0)
        {
            MapId = mapId;
            this.x = x;
            this.y = y;
            this.targetId = targetId;
            this.targetType = targetType;
            this.action = action;
        }
    }
}
