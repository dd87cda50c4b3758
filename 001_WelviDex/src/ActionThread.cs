/*
 * Runs an action over and over on a named background thread until a manual-reset exit event is
 * set. Start clears the event and starts the thread. Join and Abort set the event so the loop ends
 * after its current action call. Join then waits for the thread without limit, Abort waits a
 * bounded time, and Dispose is Abort with one second.
 */
using System;
using System.Threading;

public class ActionThread : IDisposable
{
    #region Variables Declaration
    private readonly Action action;
    
    private readonly ManualResetEvent exitEvent = new ManualResetEvent(false);

    private readonly Thread thread;
    #endregion

    public ActionThread(Action action)
        : this(action, "Action Thread")
    {
        // empty
    }

    public ActionThread(Action action, string name)
    {
        this.action = action;
        this.thread = new Thread(this.DoInternal) {Name = name};
    }

    public bool ShouldStop
    {
        get
        {
            // A zero timeout checks the event without blocking the caller.
            return this.exitEvent.WaitOne(0, false);
        }
    }

    private void DoInternal()
    {
        // The do-while runs the action at least once, even if exit is requested just after Start.
        do
        {
            if (this.action != null)
            {
                this.action();
            }
        }
        while (!this.ShouldStop);
    }

    private void Exit()
    {
        this.exitEvent.Set();
    }

    public void Start()
    {
        this.exitEvent.Reset();
        if (this.thread != null)
        {
            this.thread.Start();
        }
    }

    public void Join()
    {
        this.exitEvent.Set();
        if (this.thread != null)
        {
            this.thread.Join();
        }
    }

    public void Abort(float seconds)
    {
        this.Exit();
        if (this.thread != null)
        {
            // Waits up to the given seconds; a thread still running then stops after its current
            // action call, as the exit event is set.
            this.thread.Join((int)(seconds * 1000));
        }
    }

    public void Dispose()
    {
        this.Abort(1f);
    }
}
