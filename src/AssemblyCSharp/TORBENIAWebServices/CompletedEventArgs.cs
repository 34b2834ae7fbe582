using System;
using System.ComponentModel;
namespace AssemblyCSharp.TORBENIAWebServices
{
    public class GetLeaderBoardCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetLeaderBoardCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    public class PostDeviceCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal PostDeviceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[0];
            }
        }
    }

    public class PostPlayerCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal PostPlayerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[0];
            }
        }
    }

    public class PostScoreCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal PostScoreCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[0];
            }
        }
    }

    public class TestCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal TestCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    public class TestMethodDecCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal TestMethodDecCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    public class TestMethodEncCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal TestMethodEncCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }
}
