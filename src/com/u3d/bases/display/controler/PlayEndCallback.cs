/*
 * Same signature as MoveEndCallback, receiving the BaseControler whose playback ended.
 */
namespace com.u3d.bases.display.controler
{
    public delegate void PlayEndCallback(BaseControler controler);
}
