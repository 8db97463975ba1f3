/*
 * Like DataUpateHandler, but also passes an extra object param after the code.
 */
namespace com.game.module.test
{
	public delegate void DataUpateHandlerWithParam(object sender, int code, object param);
}
