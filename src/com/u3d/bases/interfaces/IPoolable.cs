/*
 * Pool object contract: getBefore is called on fetch, and Dispose is also required.
 */
namespace com.u3d.bases.interfaces
{
    /// <summary>
    /// 池对象
    /// </summary>
    public interface IPoolable
    {
        void getBefore();

        void Dispose();
    }
}
