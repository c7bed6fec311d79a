/*
 * Lets a coroutine report a typed result. StartCoroutine<T> wraps the routine in
 * Coroutine<T>.InternalRoutine and runs it on the given MonoBehaviour, returning the wrapper at
 * once. The wrapper steps the inner enumerator itself, keeps the last yielded value of type T, and
 * records an exception or cancellation that Value then rethrows.
 */
using UnityEngine;
using System.Collections;

public static class MonoBehaviourExt
{
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
    {
        Coroutine<T> c = new Coroutine<T>();

        c.coroutine = obj.StartCoroutine(c.InternalRoutine(coroutine));

        return c;
    }
}

public class CoroutineCancelledException : System.Exception
{
    public CoroutineCancelledException()
    {
    }
    public CoroutineCancelledException(string message)
        : base(message)
    {
    }
    public CoroutineCancelledException(string message, System.Exception inner)
        : base(message, inner)
    {
    }
}

public class Coroutine<T>
{
    bool isCancelled = false;

    T returnValue = default(T);

    /// <summary>
    /// Read before the routine finishes, this returns the most recent T yielded so far, or
    /// default(T).
    /// </summary>
    public T Value
    {
        get
        {
            if (e != null)
            {
                throw e;
            }

            return returnValue;
        }
    }

    System.Exception e = null;

    public Coroutine coroutine = null;

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
        while (true)
        {
            if (isCancelled)
            {
                e = new CoroutineCancelledException();

                yield break;
            }

            try
            {
                // MoveNext is called inside try because C# forbids yield return inside a try block
                // that has a catch.
                if (!coroutine.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                e = ex;

                break;
            }

            object yielded = coroutine.Current;

            if (yielded != null && yielded is T)
            {
                returnValue = (T)yielded;
            }

            // Passes each inner yield on to Unity, so waits such as WaitForSeconds still take
            // effect.
            yield return coroutine.Current;
        }
    }
}
