/*
 * Callback that receives the BaseDisplay involved in a drop, returning nothing.
 */
using com.u3d.bases.display;

namespace com.u3d.bases.controller
{
    public delegate void DropCallBack(BaseDisplay display);
}
