/*
 * Generic callback for one loaded asset; T must derive from UnityEngine.Object.
 */
using System;
using UnityEngine;

namespace com.game.manager
{
	public delegate void LoadAssetFinish<T>(T obj) where T:UnityEngine.Object;
}
