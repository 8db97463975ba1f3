/*
 * Update callback carrying the sender object and an integer code, returning nothing.
 */
namespace com.game.vo
{
    public delegate void MeDataUpateHandler(object sender, int code);
}
