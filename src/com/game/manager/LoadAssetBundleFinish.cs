/*
 * Callback that receives the AssetBundleLoader whose load finished, returning nothing.
 */
namespace com.game.manager
{
	public delegate void LoadAssetBundleFinish(AssetBundleLoader obj);
}
