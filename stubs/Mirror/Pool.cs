// Stand-in for Mirror's Pool<T> (a small working replacement): Get reuses a recycled item or makes
// a new one; Recycle resets an item and keeps it for the next Get.
using System;
using System.Collections.Generic;

namespace Mirror
{
    public class Pool<T> where T : new()
    {
        private readonly Stack<T> objects = new Stack<T>();
        private readonly Action<T> onGet;
        private readonly Action<T> onRecycle;

        public Pool(Action<T> onGet, Action<T> onRecycle)
        {
            this.onGet = onGet;
            this.onRecycle = onRecycle;
        }

        public T Get()
        {
            T item = objects.Count > 0 ? objects.Pop() : new T();
            onGet?.Invoke(item);
            return item;
        }

        public void Recycle(T item)
        {
            onRecycle?.Invoke(item);
            objects.Push(item);
        }
    }
}
