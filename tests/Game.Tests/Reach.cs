/*
 * Reaches game types and members by name through reflection, for the views and modes the tests
 * name only as strings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.game;
using com.game.module.test;

namespace Game.Tests
{
    /// <summary>The singletons of the game's internal classes (views the program opens by themselves).</summary>
    public static class Reach
    {
        public static object Instance(string type)
        {
            // Looks the name up in the assembly that defines IView. Passing true makes a wrong
            // name throw instead of returning null.
            Type t = typeof(IView).Assembly.GetType(type, true);
            // Reads the static Instance property of Singleton<T> closed over that type, so callers
            // get the same object the game uses.
            return typeof(Singleton<>).MakeGenericType(t).GetProperty("Instance").GetValue(null);
        }

        public static IView View(string type)
        {
            return (IView)Instance(type);
        }

        public static object Get(object target, string member)
        {
            BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo field = target.GetType().GetField(member, all);
            // A field of that name wins over a property. If neither exists, GetProperty returns
            // null and the call throws.
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(member, all).GetValue(target);
        }

        /// <summary>Collects the codes that an internal mode raises through dataUpdated.</summary>
        public static List<int> Codes(object mode)
        {
            List<int> codes = new List<int>();
            // The handler is never removed, so the list keeps collecting codes for as long as the
            // mode raises them.
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, new DataUpateHandler((sender, code) => codes.Add(code)));
            return codes;
        }

        public static object Call(object target, string method, params object[] args)
        {
            // The overload is chosen from the arguments' runtime types, so a null argument throws
            // in GetType before any lookup.
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            return target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, types, null).Invoke(target, args);
        }
    }
}
