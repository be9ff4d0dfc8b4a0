using System;
using System.Collections;
using System.Runtime.Caching;

namespace BrariNo
{
    public interface ICustomMemoryCache : IEnumerable
    {
        object AddOrGetExisting(string key, object value, DateTimeOffset absoluteExpiration, string regionName = null);
        CacheItem AddOrGetExisting(CacheItem item, CacheItemPolicy policy);
        object AddOrGetExisting(string key, object value, CacheItemPolicy policy, string regionName = null);
        object this[string key] { get; set; }
        object Remove(string key, string regionName = null);
        CacheItem GetCacheItem(string key, string regionName = null);
        long Trim(int percent);
        void RemoveLikeThis(string key);
        T Get<T>(string key, Func<T> objectFactory, TimeSpan lifeDuration);
        object AddOrUpdate(string key, Func<string, Tuple<object, CacheItemPolicy>> createFactory);
    }
}
