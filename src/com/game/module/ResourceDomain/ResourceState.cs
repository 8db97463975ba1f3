/*
 * Three work states numbered 0 to 2; Free is 0 and therefore the default.
 */
namespace com.game.module.ResourceDomain
{
    public enum ResourceState
    {
        Free =0,      //未派取
        Working =1,     //工作中
        Finish =2,     //工作完成
    }
}
