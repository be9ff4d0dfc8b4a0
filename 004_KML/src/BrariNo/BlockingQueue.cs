/*
 * A FIFO queue shared between threads, where Dequeue blocks until an item arrives, with all access
 * guarded by a monitor on the inner queue. Enqueue adds under the lock and pulses one waiter. Stop
 * sets a flag, empties the queue and wakes every waiter. After Stop, Enqueue returns false and
 * Dequeue returns default(T).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BrariNo
{
    public sealed class BlockingQueue<T>
    {
        public int Count
        {
            get
            {
                return count;
            }
        }

        private readonly Queue<T> _queue = new Queue<T>();
        private bool _stopped;
        /// <summary>
        /// Mirrors _queue.Count so Count can be read without taking the lock; Stop resets it to 0.
        /// </summary>
        private int count = 0;

        public bool Any()
        {
            if (_stopped) return false;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_queue, ref lockTaken);
                return _queue.Any();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_queue);
            }
        }

        public bool Enqueue(T item)
        {
            if (_stopped) return false;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_queue, ref lockTaken);
                // Re-checked under the lock because Stop may have run between the first check and
                // acquiring it.
                if (_stopped) return false;
                _queue.Enqueue(item);
                Interlocked.Increment(ref count);
                // Wakes one thread blocked in Dequeue's Wait.
                Monitor.Pulse(_queue);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_queue);
            }
            return true;
        }

        public T Dequeue()
        {
            if (_stopped) return default(T);
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_queue, ref lockTaken);
                if (_stopped) return default(T);
                // A loop rather than an if because a woken thread re-tests emptiness after
                // reacquiring the lock, since another consumer may have taken the item first.
                while (_queue.Count == 0)
                {
                    Monitor.Wait(_queue);
                    // Stop's PulseAll wakes waiters while the queue is empty, so this returns
                    // default(T) instead of waiting again.
                    if (_stopped) return default(T);
                }
                var result = _queue.Dequeue();
                Interlocked.Decrement(ref count);
                return result;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_queue);
            }
        }

        public void Stop()
        {
            if (_stopped) return;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_queue, ref lockTaken);
                if (_stopped) return;
                _stopped = true;
                // Pending items are discarded, not delivered.
                _queue.Clear();
                count = 0;
                Monitor.PulseAll(_queue);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_queue);
            }
        }
    }
}
