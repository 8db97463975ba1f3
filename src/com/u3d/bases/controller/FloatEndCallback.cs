/*
 * Callback run at the end of a float, receiving one float value.
 */
namespace com.u3d.bases.controller
{
    public delegate void FloatEndCallback(float param);
}
