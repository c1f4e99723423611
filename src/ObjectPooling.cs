using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// A LIFO pool. It never creates objects itself; the new() constraint goes unused here.
/// </summary>
public class ObjectPooling<T> where T : class , new()
{
    private Stack<T> m_objectStack;

    public ObjectPooling()
    {
        m_objectStack = new Stack<T>();
    }

    /// <summary>
    /// The size only presizes the stack capacity. The pool still starts empty.
    /// </summary>
    public ObjectPooling(int initialBufferSize)
    {
        m_objectStack = new Stack<T>(initialBufferSize );
    }

    /// <summary>
    /// Request an instance of the object type from the pool.
    /// </summary>
    /// <returns> null if pool is empty </returns>
    public T New()
    {
        T r = null;
        if (m_objectStack.Count > 0)
        {
            r = m_objectStack.Pop();
        }
        return r;
    }
    /// <summary>
    /// Duplicates are not checked. Storing the same object twice lets New hand it out twice.
    /// </summary>
    public void Store(T obj)
    {
        m_objectStack.Push(obj);
    }
    public int Count
    {
        get { return m_objectStack.Count; }
    }
}
