using com.game.data;
using com.u3d.bases.consts;

namespace Assets.Scripts.com.game.consts
{
    /// <summary>Monster rules the info screens share.</summary>
    public class MonsterConst
    {
        /// <summary>The name of a monster's element, from the language table (key MonsterConst_ and the element).</summary>
        public static string GetTypeName(int element)
        {
            return LanguageManager.GetWord("MonsterConst_" + element);
        }

        /// <summary>Monsters a stage's monster list leaves out: missing rows, hidden monsters and things to gather.</summary>
        public static bool IsFilteredMonster(SysMonsterVo monsterVo)
        {
            return monsterVo == null || monsterVo.type == MonsterType.TRANSPARENT_MONSTER
                || monsterVo.type == MonsterType.TRANSPARENT_MONSTER_ATT || monsterVo.type == MonsterType.COLLECTION_MONSTER;
        }
    }
}
