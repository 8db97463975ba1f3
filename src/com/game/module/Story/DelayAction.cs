/*
 * Waits a configured number of seconds: Run records Time.time, and CanInterrupt turns true once
 * that many seconds have passed.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
	public class DelayAction : BaseAction
	{
		private float  value;
        private float createTime = 0;

		public DelayAction()
		{
		}

        public override bool CanInterrupt
        {
            get
            {
                // Example: with value 2 and Run at time 10.0, this returns true from time 12.0 on.
                return Time.time - createTime >= value;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            // Convert.ToSingle returns 0 for a missing attribute, so the wait ends at once.
            value = System.Convert.ToSingle(node.GetValue("@value"));
        }

        public override void Run()
        {
            createTime = Time.time;
        }
	}
}
