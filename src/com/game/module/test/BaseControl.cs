/*
 * Singleton base for controllers: the constructor calls the overridable NetListener, which runs
 * before any subclass constructor body, then registers the instance with AppNet.main.
 */
using UnityEngine;

namespace com.game.module.test
{
    public class BaseControl<T>:Singleton<T> where T:new ()
    {
        protected BaseControl()
        {
            NetListener();
            AppNet.main.RegisterControl(this);

        }
        protected virtual void NetListener()
        { 
        
        }
    }
}
