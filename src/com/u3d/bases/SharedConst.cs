namespace com.u3d.bases
{
    /// <summary>Values that the roles' controllers share: action states, the pet's type, monster qualities.</summary>
    public class SharedConst
    {
        public const int petType = com.game.vo.EntityType.EntityType_Pet;

        /// <summary>A role's action state (ActionMgr.State).</summary>
        public enum skillState
        {
            stand = ActionState.IDLE,
            bstand = ActionState.RUN,
            skill1 = ActionState.ATTACK1,
            sskill1 = ActionState.SKILL1,
            sskill2 = ActionState.SKILL2,
            sskill3 = ActionState.SKILL3,
            stiff = ActionState.HURT1,
            die = ActionState.DEATH,
            floating = ActionState.FLOAT
        }

        /// <summary>A monster's quality (SysMonsterVo.quality).</summary>
        public enum monsterQualityType
        {
            normal = 1,
            elite = 2,
            boss = 3
        }
    }
}
