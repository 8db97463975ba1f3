using System;
using com.game;
using com.game.vo;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Puts a character of the monster table on the map for the story: "@id" is the name the other
    /// steps use for it, "@monsterId" its table id, "@x"/"@y" its place, "@dir" its facing and
    /// "@isMonster" whether it fights with skills. It has no AI and leaves with Remove.
    /// </summary>
    public class CreateAction : BaseAction
    {
        private static ulong nextId = 900000000;

        private string createId;
        private uint monsterId;
        private float x;
        private float y;
        private float dir;
        private MonsterDisplay display;

        /// <summary>The map id of the created character (AppMap.GetMonster).</summary>
        public string MonsterId { get; private set; }
        public bool IsMonster { get; private set; }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            monsterId = Convert.ToUInt32(node.GetValue("@monsterId"));
            x = Convert.ToSingle(node.GetValue("@x"));
            y = Convert.ToSingle(node.GetValue("@y"));
            dir = Convert.ToSingle(node.GetValue("@dir"));
            IsMonster = Convert.ToBoolean(node.GetValue("@isMonster"));
        }

        public override void Run()
        {
            MonsterVo vo = new MonsterVo();
            vo.Id = nextId++;
            vo.monsterId = monsterId;
            vo.X = x;
            vo.Y = y;
            vo.Face = dir;
            vo.NoAi = true;
            MonsterId = vo.Id.ToString();
            display = DisplayCreater.CreateMonster(vo);
            if (display != null)
            {
                AppMap.Instance.AddMonster(display);
            }
            StoryMode.Instance.AddCreateAction(createId, this);
        }

        public void Remove()
        {
            if (display != null)
            {
                AppMap.Instance.remove(display);
                display = null;
            }
        }
    }
}
