/*
 * Holds the current NPC id and task for a dialog, with no logic of its own.
 */
using com.game.data;
using com.game.module.test;
using com.game.module.Task;

namespace com.game.module.NpcDialog
{
    public class NpcDialogModel: BaseMode<NpcDialogModel>
    {
        public uint  CurrentNpcId;
        public TaskVo CurrentTaskVo;
    }
}
