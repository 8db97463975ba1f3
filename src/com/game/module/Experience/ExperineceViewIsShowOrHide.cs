/*
 * Predicate delegate: given a panel id, returns a bool for show or hide.
 */
using UnityEngine;

namespace com.game.module.Experience
{
	public delegate bool ExperineceViewIsShowOrHide(int panelId);
}
