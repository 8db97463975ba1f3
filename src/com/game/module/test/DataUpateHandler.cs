/*
 * Update callback carrying the sender object and an integer code, returning nothing.
 */
namespace com.game.module.test
{
    public delegate void DataUpateHandler(object sender, int code);
}
