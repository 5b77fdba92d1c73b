/*
 * Dictionary helpers: one looks a key up and falls back to a supplied default, the other adds an
 * amount to a key's integer count.
 */
using System.Collections.Generic;

namespace A
{
	public static class DM
	{
		public static TValue C<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue) {
			return dictionary.ContainsKey( key ) ? dictionary[key] : defaultValue;
		}

        public static void C<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int amount)
        {
            // A missing key starts at amount itself, so adding 5 to a new key stores 5.
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = dictionary[key] + amount;
            }
            else
            {
                dictionary.Add(key, amount);
            }
        }
	}
}
