/*
 * Reuses objects through a stack: Get pops the most recently released object, or builds a new one
 * with new T() when the stack is empty, then runs the get action; Release runs the release action
 * before pushing the object back.
 */
using System;
using System.Collections.Generic;

namespace UiEffect
{
    /// <summary>
    /// Keeps released objects for reuse; onGet runs on each handed-out object and onRelease on each
    /// returned one.
    /// </summary>
    public class UiEffectObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_Stack = new Stack<T>();
        private readonly Action<T> m_ActionOnGet;
        private readonly Action<T> m_ActionOnRelease;

        public UiEffectObjectPool(Action<T> actionOnGet, Action<T> actionOnRelease)
        {
            m_ActionOnGet = actionOnGet;
            m_ActionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            // The stack starts empty, so each Get constructs until something has been released.
            T element = m_Stack.Count == 0 ? new T() : m_Stack.Pop();
            if (m_ActionOnGet != null)
            {
                m_ActionOnGet(element);
            }
            return element;
        }

        public void Release(T element)
        {
            if (m_ActionOnRelease != null)
            {
                m_ActionOnRelease(element);
            }
            m_Stack.Push(element);
        }
    }
}
