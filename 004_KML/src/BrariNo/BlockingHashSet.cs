/*
 * Serves as a thread-safe blocking queue without duplicates: Set adds a value once and wakes one
 * waiting Get, and Get blocks until a value exists and then removes it. Stop wakes all waiters,
 * after which calls return false or default(T).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BrariNo
{
	/// <summary>
	/// The HashSet class is unsynchronized. So if any thread is calling hs.Add it needs to lock hs first.
	/// </summary>
	public sealed class BlockingHashSet<T>
	{
		private readonly HashSet<T> values = new HashSet<T>();
		private Boolean _stopped = false;

		public bool Any()
		{
			if (_stopped)
				return false;

			return values.Any();
		}

		public bool Set(T value)
		{
			if (_stopped)
				return false;

			lock (values)
			{
				if (_stopped)
					return false;

				if (!values.Contains(value))
				{
					values.Add(value);
					Monitor.Pulse(values);
				}
			}

			return true;
		}

		public T Get()
		{
			if (_stopped)
				return default(T);

			lock (values)
			{
				if (_stopped)
					return default(T);

				// Count is checked again after each wake, because another Get may have taken the
				// value first.
				while (values.Count == 0)
				{
					Monitor.Wait(values);
					if (_stopped)
						return default(T);
				}

				// Which value comes out follows HashSet enumeration, not insertion order.
				T val = values.First();
				values.Remove(val);
				return val;
			}
		}

		public void Stop()
		{
			if (_stopped)
				return;

			lock (values)
			{
				if (_stopped)
					return;

				_stopped = true;
				Monitor.PulseAll(values);
			}
		}
	}
}
