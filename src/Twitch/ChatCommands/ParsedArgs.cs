/*
 * Splits the words after a chat command into positional and named arguments once, then answers
 * lookups either with a fallback default or in a Try form; numeric lookups parse with
 * int.TryParse.
 */
using System;
using System.Collections.Generic;

namespace com.github.valrovia.MonsterHotkeys.Twitch.ChatCommands
{
    /// <summary>
    /// A "key=value" word is named, its key matched ignoring case; any other word is positional.
    /// </summary>
    internal class ParsedArgs
    {
        private readonly List<string> _positional = [];
        private readonly Dictionary<string, string> _named = new(StringComparer.OrdinalIgnoreCase);

        public static ParsedArgs Parse(string[] args)
        {
            var parsedArgs = new ParsedArgs();

            foreach (var arg in args)
            {
                int index = arg.IndexOf('=');

                // Only an '=' after the first character names a key: "count=3" sets count to "3",
                // "=3" stays positional, and "count=" sets an empty value.
                if (index > 0)
                {
                    // Splits at the first '=', so "a=b=c" gives key a the value "b=c"; a repeated
                    // key keeps its last value, e.g. "n=1 N=2" gives n the value "2".
                    parsedArgs._named[arg[..index]] = arg[(index + 1)..];
                }
                else
                {
                    parsedArgs._positional.Add(arg);
                }
            }

            return parsedArgs;
        }

        public bool TryGetPositional(int index, out string value)
        {
            // The index must not be negative; an index at or past the end gives null and false.
            value = index < _positional.Count ? _positional[index] : null;
            return value != null;
        }

        public string GetPositional(int index, string defaultValue)
        {
            return TryGetPositional(index, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Falls back to the default when the word is missing or not a whole number.
        /// </summary>
        public int GetPositionalInt(int index, int defaultValue)
        {
            // Positions count only positional words, so in "butler count=3 5" index 1 is "5".
            return TryGetPositional(index, out var value) && int.TryParse(value, out var result) ? result : defaultValue;
        }

        public bool TryGet(string key, out string value)
        {
            return _named.TryGetValue(key, out value);
        }

        public string Get(string key, string defaultValue)
        {
            return TryGet(key, out var value) ? value : defaultValue;
        }

        public bool TryGetInt(string key, out int value)
        {
            // Left at 0 when the key is missing.
            value = 0;
            return TryGet(key, out var text) && int.TryParse(text, out value);
        }

        public int GetInt(string key, int defaultValue)
        {
            return TryGetInt(key, out var value) ? value : defaultValue;
        }
    }
}
