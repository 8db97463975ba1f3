/*
 * Sub-view contract with a single updateView method whose data argument defaults to null.
 */
namespace com.game.module.SoulStar
{
    public interface ISoulStarSubView
    {
        void updateView(object data = null);
    }
}
