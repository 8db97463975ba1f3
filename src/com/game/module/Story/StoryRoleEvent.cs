/*
 * Unity MonoBehaviour component exposing one public method, checkDamanage, with an empty body.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
	public class StoryRoleEvent : MonoBehaviour 
	{
		public void checkDamanage() 
		{
		

		}
		
	}
}
