/*
 * Parameterless callback with no return value, run for opening the shop view.
 */
namespace com.game.module.Mall
{
    public delegate void OpenShopViewCallBack();
}
