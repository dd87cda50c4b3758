using System;

namespace WelviDex.Results
{
    /// <summary>
    /// A settled <see cref="IResult{T}"/>: okay with a value, or not okay with an error and the
    /// default value.
    /// </summary>
    public class Result<T> : IResult<T>
    {
        private Result(bool success, T value, Exception error)
        {
            Success = success;
            Value = value;
            Error = error;
        }

        public bool Success { get; private set; }

        public T Value { get; private set; }

        public Exception Error { get; private set; }

        public static IResult<T> Okay(T value)
        {
            return new Result<T>(true, value, null);
        }

        public static IResult<T> NotOkay(Exception error)
        {
            return new Result<T>(false, default(T), error);
        }
    }
}
