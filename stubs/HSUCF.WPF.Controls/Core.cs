// Stand-in for the client's HSUCF.WPF.Core: message bus between screens and the command type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace HSUCF.WPF.Core
{
    /// <summary>
    /// 消息接收者
    /// </summary>
    public interface IHandle<T>
    {
        void MsgHandle(T value, string srcHandleID = null);
    }

    /// <summary>
    /// 消息总线：按句柄号订阅，按目标句柄号投递
    /// </summary>
    public class EventAggregator
    {
        private readonly List<KeyValuePair<string, object>> subscribers = new List<KeyValuePair<string, object>>();

        public void Subscribe(object handler, string handleId)
        {
            lock (subscribers)
            {
                subscribers.Add(new KeyValuePair<string, object>(handleId, handler));
            }
        }

        public void Unsubscribe(object handler)
        {
            lock (subscribers)
            {
                subscribers.RemoveAll(x => ReferenceEquals(x.Value, handler));
            }
        }

        /// <summary>
        /// Delivers the message to every subscriber whose handle id is among the targets and that
        /// handles this message type.
        /// </summary>
        public void Publish<T>(T message, bool isAsync, string srcHandleId, params string[] targetHandleIds)
        {
            List<IHandle<T>> targets;
            lock (subscribers)
            {
                targets = subscribers.Where(x => targetHandleIds != null && targetHandleIds.Contains(x.Key))
                                     .Select(x => x.Value).OfType<IHandle<T>>().ToList();
            }
            foreach (IHandle<T> target in targets)
            {
                target.MsgHandle(message, srcHandleId);
            }
        }
    }

    public static class UcfContext
    {
        private static readonly EventAggregator eventAggregator = new EventAggregator();

        public static EventAggregator EventAggregator
        {
            get { return eventAggregator; }
        }
    }

    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        public RelayCommand(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return execute != null;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}

namespace HSUCF.WPF.Core.MsgDelayDispatcher
{
    /// <summary>
    /// The module imports this namespace without using anything in it.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
