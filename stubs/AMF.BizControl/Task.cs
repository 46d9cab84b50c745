// Stand-in for the client's AMF.Task: background calls and the way back to the UI thread.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AMF.Task
{
    public class AsyncContext
    {
    }

    /// <summary>
    /// BeginInvoke runs on a worker thread; CallView and InvokeUI run at once on the
    /// SynchronizationContext captured when the manager was made, BeginInvokeUI queues there.
    /// Without a context all three run inline.
    /// </summary>
    public class AsyncManager
    {
        private readonly SynchronizationContext uiContext = SynchronizationContext.Current;

        public void BeginInvoke<T>(Action<AsyncContext, T> action, T param)
        {
            System.Threading.Tasks.Task.Run(() => action(new AsyncContext(), param));
        }

        public void CallView<T>(Action<T> action, T param)
        {
            send(() => action(param));
        }

        public void CallView<T1, T2>(Action<T1, T2> action, T1 param1, T2 param2)
        {
            send(() => action(param1, param2));
        }

        public void InvokeUI(Delegate method, params object[] args)
        {
            send(() => method.DynamicInvoke(args));
        }

        public void BeginInvokeUI(Action action)
        {
            if (uiContext == null)
            {
                action();
            }
            else
            {
                uiContext.Post(state => action(), null);
            }
        }

        private void send(Action action)
        {
            if (uiContext == null)
            {
                action();
            }
            else
            {
                uiContext.Send(state => action(), null);
            }
        }
    }
}
