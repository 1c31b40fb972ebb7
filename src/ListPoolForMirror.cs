/*
 * Shares one Pool of List<T> for each element type T; the pool is built with a callback that
 * clears a list.
 */
using System.Collections.Generic;
using Mirror;

internal static class ListPoolForMirror<T>
{
    static readonly Pool<List<T>> _listPool = new Pool<List<T>>(null, _ => _.Clear());

    public static List<T> Get()
    {
        return _listPool.Get();
    }

    public static void Recycle(List<T> element)
    {
        _listPool.Recycle(element);
    }
}
