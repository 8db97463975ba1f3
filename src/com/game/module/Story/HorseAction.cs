using System;
using com.game;

namespace Com.Game.Module.Story
{
    /// <summary>Puts the player on the mount "@horse" of grade "@grade"; 0 takes the player off.</summary>
    public class HorseAction : BaseAction
    {
        private uint horse;
        private byte grade;

        public override void ParseNode(XMLNode node)
        {
            horse = Convert.ToUInt32(node.GetValue("@horse"));
            grade = Convert.ToByte(node.GetValue("@grade"));
        }

        public override void Run()
        {
            AppMap.Instance.me.ChangeMount(horse, grade);
        }
    }
}
