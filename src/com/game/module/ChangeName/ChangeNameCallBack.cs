/*
 * Callback that receives the chosen name as a string and returns nothing.
 */
using System;

namespace com.game.module.ChangeName
{
	public delegate void ChangeNameCallBack(String name);
}
