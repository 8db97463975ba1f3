/*
 * Callback taking one string parameter for a scene load, returning nothing.
 */
using System;

namespace com.game.manager
{
	public delegate void LoadSceneCallBack(String param);
}
