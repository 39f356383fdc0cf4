// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>Listener lists shared by every signal; the command binder listens through AddBaseListener.</summary>
    public abstract class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();
        private readonly List<Delegate> onceListeners = new List<Delegate>();
        private Action<BaseSignal, object[]> baseListener;

        public void AddBaseListener(Action<BaseSignal, object[]> callback)
        {
            baseListener += callback;
        }

        public void RemoveBaseListener(Action<BaseSignal, object[]> callback)
        {
            baseListener -= callback;
        }

        /// <summary>
        /// In this stub only the typed listeners are cleared and a base listener added through
        /// AddBaseListener keeps receiving dispatches, whereas StrangeIoC's RemoveAllListeners also
        /// clears the base listeners.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
            onceListeners.Clear();
        }

        /// <summary>The payload types: the type arguments of the Signal&lt;...&gt; this signal derives from.</summary>
        public Type[] GetTypes()
        {
            Type t = GetType();
            while (t.BaseType != typeof(BaseSignal))
            {
                t = t.BaseType;
            }
            return t.GetGenericArguments();
        }

        protected void Add(Delegate callback, bool once)
        {
            List<Delegate> list = once ? onceListeners : listeners;
            if (callback != null && !list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        protected void Remove(Delegate callback)
        {
            listeners.Remove(callback);
            onceListeners.Remove(callback);
        }

        /// <summary>The listeners to call now; the once-listeners are dropped.</summary>
        protected List<Delegate> Take()
        {
            List<Delegate> all = new List<Delegate>(listeners);
            all.AddRange(onceListeners);
            onceListeners.Clear();
            return all;
        }

        protected void DispatchBase(params object[] args)
        {
            if (baseListener != null)
            {
                baseListener(this, args);
            }
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) => Add(callback, false);
        public void AddOnce(Action callback) => Add(callback, true);
        public void RemoveListener(Action callback) => Remove(callback);

        public void Dispatch()
        {
            foreach (Delegate d in Take())
            {
                ((Action)d)();
            }
            DispatchBase();
        }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) => Add(callback, false);
        public void AddOnce(Action<T> callback) => Add(callback, true);
        public void RemoveListener(Action<T> callback) => Remove(callback);

        public void Dispatch(T a)
        {
            foreach (Delegate d in Take())
            {
                ((Action<T>)d)(a);
            }
            DispatchBase(a);
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback) => Add(callback, false);
        public void AddOnce(Action<T, U> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U> callback) => Remove(callback);

        public void Dispatch(T a, U b)
        {
            foreach (Delegate d in Take())
            {
                ((Action<T, U>)d)(a, b);
            }
            DispatchBase(a, b);
        }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public void AddListener(Action<T, U, V> callback) => Add(callback, false);
        public void AddOnce(Action<T, U, V> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U, V> callback) => Remove(callback);

        public void Dispatch(T a, U b, V c)
        {
            foreach (Delegate d in Take())
            {
                ((Action<T, U, V>)d)(a, b, c);
            }
            DispatchBase(a, b, c);
        }
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        public void AddListener(Action<T, U, V, W> callback) => Add(callback, false);
        public void AddOnce(Action<T, U, V, W> callback) => Add(callback, true);
        public void RemoveListener(Action<T, U, V, W> callback) => Remove(callback);

        public void Dispatch(T a, U b, V c, W d)
        {
            foreach (Delegate l in Take())
            {
                ((Action<T, U, V, W>)l)(a, b, c, d);
            }
            DispatchBase(a, b, c, d);
        }
    }
}
