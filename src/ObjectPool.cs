/*
 * A first-in, first-out pool of reference objects, filled either by calling createFunc count times
 * or from a given array. Pop hands out the oldest queued object. On an empty queue it returns
 * null, or, with autoResizing, builds a new object and raises count. count therefore tracks
 * objects made, not objects queued. Push adds without any check, and GetArray copies only what is
 * queued now.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool<T> where T : class
{
    public delegate T CreateFunc();
    public delegate void LifeEndFunc(T obj);

    short count;
    CreateFunc createFunc;

    bool autoResizing;

    Queue<T> objects;

    public ObjectPool(short count, CreateFunc createFunc, bool autoResizing = false)
    {
        this.count = count;
        this.createFunc = createFunc;
        this.autoResizing = autoResizing;

        objects = new Queue<T>(this.count);

        if (this.createFunc != null)
        {
            Allocate();
        }
    }

    public ObjectPool(T[] objs)
    {
        this.count = (short)objs.Length;
        this.createFunc = null;
        this.autoResizing = false;

        objects = new Queue<T>(this.count);

        foreach (T t in objs)
            objects.Enqueue(t);
    }

    public short Count { get { return count; } }

    void Allocate()
    {
        for (int i = 0; i < count; i++)
        {
            objects.Enqueue(createFunc());
        }
    }

    public T Pop()
    {
        if( objects.Count <= 0)
        {
            if (!autoResizing)
                return null;
            else
            {
                // Example: count 3 and an empty queue; the next Pop creates a new object and count
                // becomes 4, but the object is only queued once pushed.
                count += 1;
                return createFunc();
            }
        }

        return objects.Dequeue();
    }

    public void Push(T obj)
    {
        objects.Enqueue(obj);
    }

    public T[] GetArray()
    {
        return objects.ToArray();
    }
}
