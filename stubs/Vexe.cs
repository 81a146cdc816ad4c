// Stand-in for the Vexe framework: BaseBehaviour (a MonoBehaviour that can Log), the Show
// inspector attribute, and the two list extensions the game uses.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vexe.Runtime.Types
{
    public class BaseBehaviour : MonoBehaviour
    {
        protected void Log(string message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowAttribute : Attribute { }
}

namespace Vexe.Runtime.Extensions
{
    public static class CollectionExtensions
    {
        public static bool AddIfNotExists<T>(this IList<T> list, T value)
        {
            if (list.Contains(value)) return false;
            list.Add(value);
            return true;
        }

        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
