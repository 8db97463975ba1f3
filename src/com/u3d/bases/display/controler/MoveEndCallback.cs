/*
 * Callback that receives the BaseControler whose move ended, returning nothing.
 */
namespace com.u3d.bases.display.controler
{
    public delegate void MoveEndCallback(BaseControler controler);
}
