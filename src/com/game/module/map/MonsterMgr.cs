using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
    /// <summary>The monsters of the map, as AppMap holds their displays.</summary>
    public class MonsterMgr
    {
        /// <summary>Monsters may think for themselves (the design can switch their AI off).</summary>
        public static bool CanSetAi = true;

        public int LiveMonsterNumber
        {
            get { return AppMap.Instance.GetLiveMonsterNum(); }
        }

        public MonsterVo GetMonster(string id)
        {
            MonsterDisplay display = AppMap.Instance.GetMonster(id);
            return display == null ? null : display.Monster;
        }

        public void RemoveMonster(string id)
        {
            AppMap.Instance.remove(AppMap.Instance.GetMonster(id));
        }

        /// <summary>No more monsters are born on this map: those waiting are dropped.</summary>
        public void stop()
        {
            Singleton<MapMode>.Instance.waitMonList.Clear();
        }
    }
}
