/*
 * Carries the outcome of an asynchronous web-service call to its completed handler. The base
 * AsyncCompletedEventArgs holds the error, cancellation flag and user state, and
 * ResultCompletedEventArgs<T> adds the call's returned values. Each concrete class only fixes T,
 * as string or int, for one service operation. Their constructors are internal, so only this
 * assembly creates them.
 */
using System;
using System.ComponentModel;
namespace AssemblyCSharp.TORBENIAWebServices
{
    /// <summary>
    /// What a completed call of the web service hands its handler: the call's Result, or its error.
    /// </summary>
    public abstract class ResultCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        /// <summary>
        /// The call's output values; only element 0, the return value, is read.
        /// </summary>
        private readonly object[] results;

        protected ResultCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                // Throws InvalidOperationException if the call was cancelled, or
                // TargetInvocationException wrapping Error if it failed, before results is
                // touched. A handler reading Result after a failure therefore gets that exception
                // rather than a bad cast.
                this.RaiseExceptionIfNecessary();
                // For an int result the element must be a boxed int; a null element gives null for
                // string but throws for int.
                return (T)this.results[0];
            }
        }
    }

    public class GetLeaderBoardCompletedEventArgs : ResultCompletedEventArgs<string>
    {
        internal GetLeaderBoardCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class PostDeviceCompletedEventArgs : ResultCompletedEventArgs<int>
    {
        internal PostDeviceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class PostPlayerCompletedEventArgs : ResultCompletedEventArgs<int>
    {
        internal PostPlayerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class PostScoreCompletedEventArgs : ResultCompletedEventArgs<int>
    {
        internal PostScoreCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class TestCompletedEventArgs : ResultCompletedEventArgs<string>
    {
        internal TestCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class TestMethodDecCompletedEventArgs : ResultCompletedEventArgs<string>
    {
        internal TestMethodDecCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class TestMethodEncCompletedEventArgs : ResultCompletedEventArgs<string>
    {
        internal TestMethodEncCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
