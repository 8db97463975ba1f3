/*
 * Parameterless callback run when a gold box view closes.
 */
using UnityEngine;

namespace Com.Game.Module.GoldBox
{
    public delegate void CloseCallBack();
}
