/*
 * Parameterless callback with no return value, for opening a guided view.
 */
using UnityEngine;

namespace com.game.module.test {
	public delegate void OpenViewGuideDelegate();
}
