/*
 * Directed edge between two states, configured fluently with a guard through When and enter
 * arguments through Args; State.Evaluate asks it whether to fire.
 */
using System;

public class Transition<T>
{
    public Transition(State<T> from, State<T> to)
    {
        From = from;
        To = to;
    }

    public State<T> From { get; set; }
    public State<T> To { get; set; }

    public Func<bool> Guard { get; private set; }

    private string[] arguments;

    public string[] Arguments
    {
        get
        {
            // A null array, from never calling Args or passing null, reads back as an empty one,
            // never null.
            if (null == arguments)
            {
                arguments = new string[0];
            }
            return arguments;
        }
        private set { arguments = value; }
    }

    //Only transition if gaurd returns true..
    public Transition<T> When(Func<bool> guard)
    {
        // A later When replaces the earlier guard instead of combining them.
        Guard = guard;
        return this;
    }

    public Transition<T> Args(params string[] args)
    {
        Arguments = args;
        return this;
    }

    public bool Evaluate(State<T> from)
    {
        // Fires only for its own source state and only when a guard is set and returns true;
        // without a guard it never fires.
        if (from != From)
            return false;

        if (null != Guard)
            return Guard();

        return false;
    }
}
