/*
 * Provides two ICustomMemoryCache implementations: one built on MemoryCache that adds prefix
 * removal, create-if-missing and timed get-or-create, and a stub that stores nothing, so every
 * lookup misses and adds return their input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Caching;

namespace BrariNo
{
	public sealed class CustomMemoryCache : MemoryCache, ICustomMemoryCache
	{
		public CustomMemoryCache(string name, NameValueCollection config = null) : base(name, config)
		{
		}

		void ICustomMemoryCache.RemoveLikeThis(string key)
		{
			// ToArray takes a snapshot before removal begins; for example, the key "user:" removes
			// both "user:1" and "user:2".
			var like = this.Where(p => p.Key.StartsWith(key)).ToArray();
			foreach (var val in like)
				Remove(val.Key);
		}

		object ICustomMemoryCache.AddOrUpdate(string key, Func<string, Tuple<object, CacheItemPolicy>> createFactory)
		{
			// The factory runs only when the key is absent, and its policy applies to the new
			// entry.
			if (this.Contains(key))
				return this[key];

			var val = createFactory(key);
			AddOrGetExisting(key, val.Item1, val.Item2);
			return val.Item1;
		}

		T ICustomMemoryCache.Get<T>(string key, Func<T> objectFactory, TimeSpan lifeDuration)
		{
			// A zero duration skips the cache entirely: the factory runs on every call and nothing
			// is stored.
			if (lifeDuration == TimeSpan.Zero)
				return objectFactory();

			var cached = this[key];
			if (cached != null)
			{
				Trace.WriteLine("Cache.Hit [" + key + "]", "CustomMemoryCache.Get<T>");
				return (T)cached;
			}

			Trace.WriteLine("Cache.Miss [" + key + "]", "CustomMemoryCache.Get<T>");
			var val = objectFactory();
			// A null result is not stored, so the next call runs the factory again.
			if (val != null)
			{
				// The entry expires lifeDuration after now, whether or not it is read.
				AddOrGetExisting(key, val, DateTimeOffset.Now.Add(lifeDuration));
				Trace.WriteLine("Cache.Add [" + key + "]: " + lifeDuration, "CustomMemoryCache.Get<T>");
			}

			return val;
		}

		long ICustomMemoryCache.Trim(int percent)
		{
			return Trim(percent);
		}
	}

	public sealed class StubCache : ICustomMemoryCache
	{
		object ICustomMemoryCache.AddOrGetExisting(string key, object value, DateTimeOffset absoluteExpiration, string regionName)
		{
			return value;
		}

		CacheItem ICustomMemoryCache.AddOrGetExisting(CacheItem item, CacheItemPolicy policy)
		{
			return item;
		}

		object ICustomMemoryCache.AddOrGetExisting(string key, object value, CacheItemPolicy policy, string regionName)
		{
			return value;
		}

		object ICustomMemoryCache.this[string key]
		{
			get { return null; }
			set { }
		}

		object ICustomMemoryCache.Remove(string key, string regionName)
		{
			return null;
		}

		CacheItem ICustomMemoryCache.GetCacheItem(string key, string regionName)
		{
			return null;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (new Dictionary<string, object>()).GetEnumerator();
		}

		long ICustomMemoryCache.Trim(int percent)
		{
			return 0;
		}

		void ICustomMemoryCache.RemoveLikeThis(string key)
		{
			
		}

		/// <summary>
		/// Never calls the factory and always returns default(T), while AddOrUpdate below does call
		/// its factory.
		/// </summary>
		T ICustomMemoryCache.Get<T>(string key, Func<T> objectFactory, TimeSpan lifeDuration)
		{
			return default(T);
		}

		object ICustomMemoryCache.AddOrUpdate(string key, Func<string, Tuple<object, CacheItemPolicy>> createFactory)
		{
			return createFactory(key).Item1;
		}
	}
}
