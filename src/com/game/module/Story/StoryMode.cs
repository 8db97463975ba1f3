using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The story data: the scripts' entries (each keeps its story node), the roles bound to script
    /// names (SetSpecialRole), the characters the create steps of the playing story made, and
    /// whether the player's and the pet's name plates were shown when it began.
    /// </summary>
    public class StoryMode : BaseMode<StoryMode>
    {
        /// <summary>Code raised with DataUpdate to end the playing story at once.</summary>
        public readonly int FORCE_STOP_STORY = 1;

        public List<ScriptBaseEntry> Entries = new List<ScriptBaseEntry>();
        public bool RoleGoActive;
        public bool PetGoActive;

        private readonly Dictionary<string, ulong> specialRoles = new Dictionary<string, ulong>();
        private readonly Dictionary<string, CreateAction> createActions = new Dictionary<string, CreateAction>();

        public void SetSpecialRole(string name, ulong roleId)
        {
            specialRoles[name] = roleId;
        }

        /// <summary>The player id bound to a script name; 0 when none is.</summary>
        public ulong GetSpecialRole(string name)
        {
            ulong roleId;
            return name != null && specialRoles.TryGetValue(name, out roleId) ? roleId : 0;
        }

        public void AddCreateAction(string createId, CreateAction action)
        {
            createActions[createId] = action;
        }

        public CreateAction GetCreateAction(string createId)
        {
            CreateAction action;
            return createId != null && createActions.TryGetValue(createId, out action) ? action : null;
        }

        /// <summary>Removes every character the story created and forgets them.</summary>
        public void RemoveCreateActions()
        {
            foreach (CreateAction action in new List<CreateAction>(createActions.Values))
            {
                action.Remove();
            }
            createActions.Clear();
        }

        /// <summary>Makes and parses the actions of the child nodes named tag, in order; unknown types are skipped.</summary>
        public List<BaseAction> GetActionListByXmlNode(XMLNode node, string tag)
        {
            List<BaseAction> actions = new List<BaseAction>();
            XMLNodeList nodes = node[tag] as XMLNodeList;
            if (nodes == null)
            {
                return actions;
            }
            foreach (XMLNode child in nodes)
            {
                BaseAction action = StoryFactory.GetAction(child.GetValue("@type"));
                if (action != null)
                {
                    action.ParseNode(child);
                    actions.Add(action);
                }
            }
            return actions;
        }

        /// <summary>The first entry of type T, or null.</summary>
        public T GetEntry<T>() where T : ScriptBaseEntry
        {
            foreach (ScriptBaseEntry entry in Entries)
            {
                if (entry is T)
                {
                    return (T)entry;
                }
            }
            return null;
        }

        /// <summary>
        /// The display a script id names: "-1" the player, "-2" the story pet, a special role's
        /// player, or the character of a create step; null when there is none.
        /// </summary>
        public ActionDisplay GetRoleDisplay(string id)
        {
            if ("-1" == id)
            {
                return AppMap.Instance.me;
            }
            if ("-2" == id)
            {
                return AppMap.Instance.me.StroyPetDisplay;
            }
            ulong specialRole = GetSpecialRole(id);
            if (specialRole > 0)
            {
                return AppMap.Instance.GetPlayer(specialRole.ToString());
            }
            CreateAction ca = GetCreateAction(id);
            return ca == null ? null : AppMap.Instance.GetMonster(ca.MonsterId);
        }
    }
}
