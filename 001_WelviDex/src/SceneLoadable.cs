/*
 * Reports a scene load's progress through ILoadable, giving 0 when no operation was passed in.
 */
using UnityEngine;

public class SceneLoadable : ILoadable
{
    private readonly AsyncOperation loadOperation;

    public SceneLoadable(AsyncOperation loadOperation)
    {
        this.loadOperation = loadOperation;
    }

    public float Progress
    {
        get
        {
            return loadOperation != null ? loadOperation.progress : 0.0f;
        }
    }
}
