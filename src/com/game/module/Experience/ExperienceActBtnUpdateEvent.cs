/*
 * Pairs a type code with an on/off state as one event payload.
 */
namespace com.game.module.Experience
{
	public class ExperienceActBtnUpdateEvent
	{
		public int type;
		public bool state;

		public ExperienceActBtnUpdateEvent(int type,bool state)
		{
			this.type = type;
			this.state = state;
		}
	}
}
