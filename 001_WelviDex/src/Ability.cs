/*
 * Wraps a delegate that yields a value and can be locked at runtime. While it is locked, or when
 * no delegate was given, Value returns a fixed fallback instead of calling the delegate.
 */
using System;

public class Ability<T>
{
    /// <summary>
    /// Each read builds a new unlocked instance whose delegate returns default(T).
    /// </summary>
    public static Ability<T> Default { get { return new Ability<T>(() => default(T)); } }

    public bool Locked { get { return locked; } }

    /// <summary>
    /// This is the fallback for Value. It is default(T) unless the three-argument constructor
    /// supplies one.
    /// </summary>
    private readonly T           lockedReturn;
    private          Func<T>     function;
    private          bool        locked;

    public Ability(Func<T> function)
    {
        this.function = function;
        this.locked = false;
        this.lockedReturn = default(T);
    }

    public Ability(Func<T> function, bool locked)
    {
        this.function = function;
        this.locked = locked;
        this.lockedReturn = default(T);
    }

    public Ability(Func<T> function, bool locked, T lockedReturn)
    {
        this.lockedReturn = lockedReturn;
        this.function     = function;
        this.locked       = locked;
    }

    public void Lock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }

    /// <summary>
    /// Value is evaluated on every read, so the delegate runs again each time while unlocked.
    /// </summary>
    public T Value
    {
        get
        {
            if      (Locked)            return lockedReturn;
            else if (function != null)  return function();
            else                        return lockedReturn;
        }
    }
}
