namespace com.game.module.test
{
    /// <summary>
    /// One shared T per type, built on the first read of Instance.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T inst;

        public static T instance => Instance;

        public static T main => Instance;

        public static T Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new T();
                }
                return inst;
            }
        }

        /// <summary>
        /// Lets go of what the instance holds; the classes that keep state override it.
        /// </summary>
        public virtual void Clear()
        {
        }
    }
}
