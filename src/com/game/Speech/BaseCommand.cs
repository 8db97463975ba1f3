using System.Collections.Generic;

namespace Com.Game.Speech
{
    /// <summary>
    /// A voice line of a role type: the sound ids it may play, the cooldown in seconds and the
    /// chance in percent of playing. Each subclass fills them in InitData, which the constructor
    /// runs.
    /// </summary>
    public abstract class BaseCommand
    {
        protected int cd;
        protected int probability;
        protected List<string> soundList = new List<string>();

        protected BaseCommand()
        {
            InitData();
        }

        protected abstract string roleType { get; }

        protected virtual void InitData()
        {
        }
    }
}
