// Stand-in for Unity's coroutines and yield instructions, stepped by the frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _until;

        public WaitForSecondsRealtime(float time)
        {
            _until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < _until; }
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> DoneCheck;
        public bool allowSceneActivation = true;

        public bool isDone
        {
            // With no DoneCheck an operation is done at once, whereas Unity's async loads finish
            // on a later frame.
            get { return DoneCheck == null || DoneCheck(); }
        }

        /// <summary>A load held back by allowSceneActivation stops at 0.9, as in Unity.</summary>
        public float progress
        {
            // Any unfinished operation reports 0.9, with none of the climb from 0 that Unity's
            // loading shows.
            get { return isDone ? 1f : 0.9f; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        internal readonly IEnumerator Routine;
        private object _waitingOn;
        private double _waitUntil;
        private int _yieldFrame;
        private bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            Routine = routine;
        }

        internal void Stop()
        {
            _done = true;
            _owner._coroutines.Remove(this);
        }

        /// <summary>Resumes the routine when what it waits on is over; endOfFrame is the late phase.</summary>
        internal void Resume(bool endOfFrame)
        {
            if (_done || (_waitingOn is WaitForEndOfFrame) != endOfFrame)
            {
                return;
            }
            if (!endOfFrame && Time.frameCount <= _yieldFrame)
            {
                return;
            }
            if (_waitingOn is WaitForSeconds)
            {
                if (Time.timeAsDouble < _waitUntil)
                {
                    return;
                }
            }
            else if (_waitingOn is Coroutine)
            {
                if (!((Coroutine)_waitingOn)._done)
                {
                    return;
                }
            }
            else if (_waitingOn is AsyncOperation)
            {
                if (!((AsyncOperation)_waitingOn).isDone)
                {
                    return;
                }
            }
            else if (_waitingOn is CustomYieldInstruction)
            {
                if (((CustomYieldInstruction)_waitingOn).keepWaiting)
                {
                    return;
                }
            }
            Step();
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || _done)
            {
                Stop();
                return;
            }
            object current = Routine.Current;
            _yieldFrame = Time.frameCount;
            if (current is IEnumerator && !(current is CustomYieldInstruction))
            {
                current = _owner.StartCoroutine((IEnumerator)current);
            }
            else if (current is WaitForSeconds)
            {
                _waitUntil = Time.timeAsDouble + ((WaitForSeconds)current).Seconds;
            }
            _waitingOn = current;
        }
    }
}
