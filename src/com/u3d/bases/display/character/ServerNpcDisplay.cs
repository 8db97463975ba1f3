/*
 * An NpcDisplay variant whose only change is to draw in the "Player" sorting layer.
 */
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.display.character
{
	public class ServerNpcDisplay : NpcDisplay
	{
		public ServerNpcDisplay ()
		{
		
		}
		
		protected override string SortingLayer { get { return "Player"; } }
	}
}
