/*
 * Parameterless callback with no return value, for a main button click.
 */
using UnityEngine;

namespace com.game.module.Guide.GuideLogic {
	public delegate void MainKongzhiButtonClickCallBack();
}
