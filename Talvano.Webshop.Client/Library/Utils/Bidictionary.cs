/*
 * Keeps a two-way map between keys and values: a forward dictionary copied from the input and a
 * reverse dictionary from each value to one key that holds it. Lookups in either direction read
 * one of the two dictionaries directly. Add and RemoveKey update both, so a value found in the
 * forward map always has a reverse entry that names one of its keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace Talvano.Webshop.Client.Library.Utils
{
    class Bidictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> forward;
        private readonly IDictionary<TValue, TKey> reverse;

        public Bidictionary(IDictionary<TKey, TValue> original)
        {
            this.forward = new Dictionary<TKey, TValue>(original);
            this.reverse = new Dictionary<TValue, TKey>();
            foreach (var entry in original)
            {
                // Where several keys share a value, the first one enumerated wins; for example
                // {a:1, b:1} gives the reverse entry 1→a, so GetKey(1) returns a.
                if (!this.reverse.ContainsKey(entry.Value))
                {
                    this.reverse.Add(entry.Value, entry.Key);
                }
            }
        }

        public static implicit operator Bidictionary<TKey, TValue>(Dictionary<TKey, TValue> original)
        {
            return new Bidictionary<TKey, TValue>(original);
        }

        public static implicit operator Dictionary<TKey, TValue>(Bidictionary<TKey, TValue> value)
        {
            // Only the forward map is copied into a new Dictionary, so later changes to either
            // object do not reach the other.
            return new Dictionary<TKey, TValue>(value.forward);
        }

        public TValue GetValue(TKey key)
        {
            return this.forward[key];
        }

        public TKey GetKey(TValue value)
        {
            return this.reverse[value];
        }

        public bool HasKey(TKey key)
        {
            return this.forward.ContainsKey(key);
        }

        public bool HasValue(TValue value)
        {
            return this.reverse.ContainsKey(value);
        }

        public IEnumerable<TKey> GetKeys()
        {
            return this.forward.Keys;
        }

        public IEnumerable<TValue> GetValues()
        {
            // Values come from the reverse map's keys, so a value shared by several keys is listed
            // once.
            return this.reverse.Keys;
        }

        public void Add(TKey key, TValue value)
        {
            // As in the constructor, a value that another key already holds keeps that key for the
            // reverse lookup.
            this.forward.Add(key, value);
            if (!this.reverse.ContainsKey(value))
            {
                this.reverse.Add(value, key);
            }
        }

        public void RemoveKey(TKey key)
        {
            // An absent key throws KeyNotFoundException here, before either map has changed.
            var value = this.forward[key];
            this.forward.Remove(key);
            // The reverse lookup goes only if it points at this key; another key that holds the same
            // value then takes it over.
            if (EqualityComparer<TKey>.Default.Equals(this.reverse[value], key))
            {
                this.reverse.Remove(value);
                // Take(1) picks at most one remaining key; if none holds the value, it leaves the
                // reverse map and HasValue returns false.
                foreach (var entry in this.forward.Where(e => EqualityComparer<TValue>.Default.Equals(e.Value, value)).Take(1))
                {
                    this.reverse.Add(value, entry.Key);
                }
            }
        }
    }
}
