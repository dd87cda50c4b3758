using System;

namespace WelviDex.Results
{
    /// <summary>
    /// The outcome of an operation: a value on success, the error otherwise.
    /// </summary>
    public interface IResult<T>
    {
        bool Success { get; }

        T Value { get; }

        Exception Error { get; }
    }
}
