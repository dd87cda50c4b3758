using System;

/// <summary>
/// Something a puzzle waits on: it tells whether it is completed and when that changes.
/// </summary>
public interface IPuzzleObjective
{
    event Action<IPuzzleObjective> OnCompleted;

    event Action<IPuzzleObjective> OnUncompleted;

    bool IsCompleted();
}
