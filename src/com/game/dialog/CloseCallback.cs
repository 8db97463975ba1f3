/*
 * Close callback that receives the Unity GameObject involved and returns nothing.
 */
using UnityEngine;

namespace com.game.dialog
{
	public delegate void CloseCallback(GameObject go);
}
