using System;
using System.Threading;
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// Runs queued delegates on one shared background worker that polls. It can also start
    /// dedicated threads.
    /// </summary>
    public class Threader
    {
        public static int theadSleepFunc = 10;
        public static int theadSleepStep = 200;
        private static int _theaderNum = 0;


        private static Threader _threader;

        private Thread _thread;



        static List<Thread> _threads = new List<Thread>();
        public static void RunFunc(ThreadStart cb)
        {
            if (_threader == null)
            {
                _threader = new Threader();
            }
            _threader.Add(cb);
        }

        /// <summary>
        /// Stops the shared worker and lets go of the dedicated threads, which run to their end. The
        /// next RunFunc creates a new worker.
        /// </summary>
        public static void Clear()
        {
            if (_threader!=null)
            {
                _threader.Destroy();
                _threader = null;
            }
            _threads.Clear();
        }

        public static void RunFunc(ThreadStart run, bool aloneThread)
        {
            if (aloneThread)
            {
                Thread t = new Thread(run);
                t.IsBackground = true;
                t.Start();
                _threads.Add(t);
            }
            else
            {
                RunFunc(run);
            }
        }


        public Threader()
        {
            // Background threads don't keep the process alive.
            _thread = new Thread(Run);
            _thread.IsBackground = true;
            _thread.Start();
        }

        List<ThreadStart> _funcs = new List<ThreadStart>();


        public void Add(ThreadStart func)
        {
            // A delegate can't be queued twice while it waits for its batch.
            lock (_funcs)
            {
                if (!_funcs.Contains(func))
                    _funcs.Add(func);
            }
        }

        public void Run()
        {
            while (_thread != null)
            {
                // After a batch the worker sleeps 10 ms. While idle it sleeps 200 ms, so new work
                // can wait that long before it starts.
                if (_funcs.Count > 0)
                {
                    // The batch is taken out of the list, so delegates added while it runs wait
                    // for the next one.
                    ThreadStart[] funcs;
                    lock (_funcs)
                    {
                        funcs = _funcs.ToArray();
                        _funcs.Clear();
                    }
                    for (int i = 0, imax = funcs.Length; i < imax; i++)
                        funcs[i]();
                    Thread.Sleep(theadSleepFunc);
                }
                else
                {
                    Thread.Sleep(theadSleepStep);
                }
            }

        }

        public void Destroy()
        {
            lock (_funcs)
                _funcs.Clear();
            _thread = null;
        }

    }
}
