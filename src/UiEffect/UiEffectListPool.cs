/*
 * Provides one shared pool of List<T> for each T, built on UiEffectObjectPool. Get and Release
 * pass straight through to it, and the pool is given l.Clear() as its callback for emptying lists.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UiEffect
{
    public static class UiEffectListPool<T>
    {
        private static readonly UiEffectObjectPool<List<T>> s_ListPool = new UiEffectObjectPool<List<T>>(null, l => l.Clear());

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
