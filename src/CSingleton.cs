/*
 * Creates one T per closed generic type on first access to Ins, using a double-checked lock. The
 * constructor calls the virtual init, so an override runs before the derived constructor's body.
 */
using System;

//泛型单例类，继承该类的类就是单例的
//用途：编写一些不需要继承MonoBehavior的工具类
public class CSingleton<T> where T : new()// where T : new() 表示泛型限定
{
    private static T ins;

    //创建实例时使用的同步锁
    private static readonly object sync = new object();

    public static T Ins
    {
        get//加锁：防止多个线程同时创建实例
        {
            if (ins == null)
            {
                lock (sync)
                {
                    if (ins == null)
                    {
                        ins = Activator.CreateInstance<T>();
                    }
                }
            }

            return ins;
        }
    }

    public CSingleton()
    {
        init();
    }
    public virtual void init()
    {
    }

}
