namespace com.game.manager
{
    /// <summary>
    /// Values are implicit from Init = 0, so reordering members changes their numbers.
    /// </summary>
    public enum DownLoadState 
    {
        Init,           //初始化
	    Loading,        //加载中
	    Loaded,         //已加载
        Stored,         //保存成功
	    LoadFailure,    //加载失败
        StoreFailure,   //保存失败
        Cached          //已被缓存
    }
}
