/*
 * A frame-driven callback system: every Tick adds itself to one shared TickManager when
 * constructed, and whoever calls TickManager.Update each frame drives all live ticks with the
 * elapsed time. Clearing isValid, directly or through UnRegister, makes the manager drop the tick
 * on its next pass, while isPause only skips it. Timer builds on this to fire a handler each time
 * accumulated time passes its interval, for a fixed count or without end.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AlvaNia.Utils
{
    public class Tick
    {
        public bool isPause = false;
        public bool isValid = true;

        public Tick()
        {
            Register();
        }

        void Register()
        {
            TickManager.GetIns().Register(this);
        }

        public virtual void Update(float delay)
        {
        }
    }

    public class TickManager
    {


        List<Tick> _timers = new List<Tick>();

        private TickManager()
        {
        }

        static TickManager _ins = new TickManager();

        public static TickManager GetIns()
        {
            return _ins;
        }

        public void Update(float delay)
        {
            // Walking backwards lets RemoveAt drop invalid ticks without skipping the next one;
            // ticks added during the pass sit past the start index and first run on the next pass.
            for (var i = _timers.Count - 1; i >= 0; i--)
            {
                var timer = _timers[i];
                if (timer.isValid)
                {
                    if (!timer.isPause)
                        _timers[i].Update(delay);
                }
                else
                {
                    _timers.RemoveAt(i);
                }
            }
        }

        public void Register(Tick t)
        {
            if (t != null)
            {
                _timers.Add(t);
            }
        }

        public void UnRegister(Tick t)
        {
            if (t != null)
            {
                t.isValid = false;
            }
        }
    }

    public class Timer : Tick 
    {
        public delegate void OnTimerHandler(float delay);
        public delegate void OnCompleteHandler();

        public OnTimerHandler timerHandler;
        public OnCompleteHandler completeHandler;

        float _delay;
        float _time;
        int _repeat;

        /// <summary>
        /// A repeat of 0 or less never counts down, so the timer keeps firing until isValid is
        /// cleared.
        /// </summary>
        public Timer(float delay, int repeat = 0)
        {
            _delay = delay;
            _repeat = repeat;
            _time = 0;
        }

        public override void Update(float delay)
        {
            if (isPause) return;
            _time += delay;
            // Overshoot is kept: with a 1-second interval and 0.4-second frames, time reaches 1.2,
            // fires, and carries 0.2 into the next interval.
            if (_time > _delay)
            {
                _time -= _delay;
                if (timerHandler != null)
                {
                    timerHandler(delay);
                }
                if (_repeat > 0)
                {
                    _repeat--;
                    if (_repeat == 0)
                    {
                        if (completeHandler != null)
                        {
                            completeHandler();
                        }
                        isValid = false;
                    }
                }
            }
        }

        public void resetTime()
        {
            _time = 0;
        }

    }
}
