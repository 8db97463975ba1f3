/*
 * Static factory that turns type strings from story XML into objects. GetEntry maps trigger names
 * to script entry instances, and GetAction maps action names to BaseAction instances. Each call
 * creates a new object, and an unrecognised name yields null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Com.Game.Module.Story
{
    public class StoryFactory
    {
		static private Dictionary<string,int> dic;
		static private Dictionary<string,int> dic2;

        public StoryFactory()
        {

        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Enter_Scene" or a name with trailing spaces
        /// falls through to null, as does a null type. Callers must check the result before using
        /// it.
        /// </summary>
        public static ScriptBaseEntry GetEntry(string type)
        {
            switch (type)
            {
                case "enter_scene": //进入场景
                    return new ScriptEnterSceneEntry();
                case "exit_scene": //离开场景
                    return new ScriptExitSceneEntry();
                case "start_stage": //开始战斗
                    return new ScriptStartStageEntry();
                case "fight_stage": //场景战斗开始
                    return new ScriptFightStageEntry();
                case "end_stage": //场景战斗结束
                    return new ScriptEndStageEntry();
                case "quest_add": //接受任务
                    return new ScriptReveiveTaskEntry();
                case "quest_finished": //完成任务
                    return new ScriptFinishTaskEntry();
                case "level_up": //升级
                    return new ScriptLevelUpEntry();
                // The keys from here on have no label, but each still maps to its own entry type.
                // For example, "born" gives a ScriptBorn trigger, which is separate from the
                // "born_monster" action in GetAction.
                case "hp_change":
                    return new ScriptHpChangeEntry();
                case "born":
                    return new ScriptBorn();
                case "hero_arrive_area":
                    return new ScriptHeroArriveAreaEntry();
				case "marriage_start":
					return new ScriptMarry();
				case "first_pet":
					return new ScriptFirstPet();
            }
            // Reached for any type not listed above, including null.
            return null;
        }

        /// <summary>
        /// The returned action holds only its constructor defaults. Fields such as
        /// MapChangeAction's target id are set only when ParseNode is later called on it.
        /// </summary>
        public static BaseAction GetAction(string type)
        {
            switch (type)
            {
                case "talk":
                    return new TalkAction();
                case "talk_head":
                    return new TalkHeadAction();
                // Action keys mix naming styles ("effectOn", "full_effect", "mapChange"), so the
                // XML must use these exact spellings.
                case "effectOn":
                    return new EffectOnAction();
                case "effect":
                    return new EffectAction();
                case "full_effect":
                    return new FullEffectAction();
                case "create":
                    return new CreateAction();
                case "change":
                    return new ChangeAction();
                case "find_monster":
                    return new FindMonsterAction();
                case "find_npc":
                    return new FindNpcAction();
                case "move":
                    return new MoveAction();
                case "visible":
                    return new VisibleAction();
                case "remove":
                    return new RemoveAction();
                case "direction":
                    return new DirectionAction();
                case "lookat":
                    return new LookAtAction();
                case "pose":
                    return new PoseAction();
                case "spell":
                    return new SpellAction();
                case "delay":
                    return new DelayAction();
                case "horse":
                    return new HorseAction();
                case "movie":
                    return new MovieAction();
                case "aside":
                    return new AsideAction();
                case "subtitle":
                    return new SubtitleAction();
                case "cam_move":
                    return new CameraMoveAction();
                case "cam_shock":
                    return new CameraShockAction();
                case "cam_zoom":
                    return new CameraZoomAction();
                case "emotion":
                    return new EmotionAction();
                case "mapChange":
                    return new MapChangeAction();
                case "leaveDungeon":
                    return new LeaveDungeonAction();
                case "playAudio":
                    return new PlayAudioAction();
                // A group gets its child actions later, in its own ParseNode, not here.
                case "group":
                    return new GroupAction();
                case "born_monster":
                    return new BornMonsterAction();
            }
            // Unknown or null action types return null, the same as in GetEntry.
            return null;
        }




    }
}
