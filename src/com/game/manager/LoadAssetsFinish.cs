/*
 * Generic callback receiving a List of loaded assets, each a UnityEngine.Object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
	public delegate void LoadAssetsFinish<T>(List<T> objList) where  T:UnityEngine.Object;
}
