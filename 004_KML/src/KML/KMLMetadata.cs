/*
 * Stores metadata items by name and keeps typed values as text. SafeSet writes a value's ToString,
 * or empty for null, and SafeGet converts that text back, falling back to a default. IsEqual
 * compares contents, and Clone builds fresh item copies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace KML
{
    /// <summary>
    /// A KML metadata item collection. Used to define attributes of objects dynamically.
    /// </summary>
    public sealed class KMLMetadata : Dictionary<string, KMLMetaItem>
    {
        internal T SafeGet<T>(string name, T defaultValue)
        {
            if (ContainsKey(name))
            {
                try
                {
                    // Conversion uses the current culture, so "1,5" read as double gives 1.5 under
                    // a comma-decimal culture; any conversion failure yields defaultValue.
                    return (T)Convert.ChangeType(this[name].Value, typeof(T), CultureInfo.CurrentCulture);
                }
                catch
                {
                    return defaultValue;
                }
            }
            else
                return defaultValue;
        }

        internal void SafeSet<T>(string name, T value)
        {
            // An existing item is updated in place, so its DisplayName survives.
            if (ContainsKey(name))
                this[name].Value = value != null ? value.ToString() : "";
            else
                Add(name, new KMLMetaItem(name, value != null ? value.ToString() : ""));
        }

        internal bool IsEqual(KMLMetadata to)
        {
            if (to == null)
                return false;

            if (to.Count != Count)
                return false;

            foreach (var kvp in this)
            {
                if (!to.ContainsKey(kvp.Key))
                    return false;
                
                var item = to[kvp.Key];
                // A null and an empty DisplayName count as equal; item Name is not compared.
                if ((item.DisplayName ?? "") != (kvp.Value.DisplayName ?? "") || item.Value != kvp.Value.Value)
                    return false;
            }

            return true;
        }

        public KMLMetaItem Add(string name, string value)
        {
            var retVal = new KMLMetaItem(name, value);
            // Adding an existing name throws, as Dictionary.Add does on duplicates.
            base.Add(name, retVal);
            return retVal;
        }

        public new void Remove(string name)
        {
            if (ContainsKey(name))
                base.Remove(name);
        }

        internal KMLMetadata Clone()
        {
            var ret = new KMLMetadata();
            // New items are built so edits to the copy leave this collection untouched.
            foreach (var kvp in this) ret.Add(kvp.Key, new KMLMetaItem(kvp.Value.Name, kvp.Value.DisplayName, kvp.Value.Value));
            return ret;
        }
    }
}
