using System;
using System.Collections.Generic;
using System.Threading;

namespace prineTia.Framework
{
    /// <summary>A value read and written under a lock.</summary>
    public class VarMutex<T>
    {
        private readonly object m_lock = new object();
        private T m_value;

        public T Value
        {
            get { lock (m_lock) return m_value; }
            set { lock (m_lock) m_value = value; }
        }
    }

    /// <summary>A queue-like list shared between threads: Add at the end, Peek the first, Remove any.</summary>
    public class SyncList<T>
    {
        private readonly List<T> m_list = new List<T>();

        public bool isEmpty { get { lock (m_list) return m_list.Count == 0; } }

        public void Add(T item_) { lock (m_list) m_list.Add(item_); }

        public bool Remove(T item_) { lock (m_list) return m_list.Remove(item_); }

        /// <summary>The first item, left in the list; default(T) when it is empty.</summary>
        public T Peek() { lock (m_list) return m_list.Count == 0 ? default(T) : m_list[0]; }
    }

    /// <summary>
    /// A background thread running a procedure that watches the exit event it is given; Stop sets
    /// the event.
    /// </summary>
    public class ThreadProcImpl
    {
        private readonly ManualResetEvent m_exit = new ManualResetEvent(false);
        private Thread m_thread;

        public static ThreadProcImpl CreateThread(Action<ManualResetEvent> proc_)
        {
            var t = new ThreadProcImpl();
            t.m_thread = new Thread(() => proc_(t.m_exit)) { IsBackground = true };
            t.m_thread.Start();
            return t;
        }

        public void Stop() { m_exit.Set(); }

        /// <summary>Waits for the procedure to return; -1 waits without limit.</summary>
        public bool WaitForExit(int milliseconds_) { return m_thread.Join(milliseconds_); }
    }
}
