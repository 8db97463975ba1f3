/*
 * Update channel whose UPDATE_MERGE code signals a successful smelting reply.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Forge
{
	class ForgeMode : BaseMode<ForgeMode>
	{
        public const byte UPDATE_MERGE = 0;

        public ForgeMode()
            : base()
        {
        }
	}
}
