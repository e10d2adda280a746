/*
 * Converts between delimited strings and typed sequences in both directions, skipping blank items.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class CollectionExtensions
    {
        public static IEnumerable<T> StringToCollection<T>(this string s, string separator = ",")
        {
            if (string.IsNullOrEmpty(s))
            {
                return [];
            }

            // Example: "a, ,b" split on "," gives "a", " " and "b". RemoveEmptyEntries keeps the
            // blank piece, but the whitespace check removes it, and each remaining piece is
            // trimmed before conversion. A piece that fails conversion becomes default(T), and the
            // last filter drops null results.
            return s.Split(separator, System.StringSplitOptions.RemoveEmptyEntries)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Select(x => x.TryConvertTo<T>(out var result)
                    ? result
                    : default
                )
                .Where(x => x != null);
        }

        public static string CollectionToString<T>(this IEnumerable<T> value, string separator = ", ")
        {
            if (value == null || !value.Any())
            {
                return string.Empty;
            }

            return string.Join(separator, value
                .Where(x => x is not null && !string.IsNullOrWhiteSpace(x.ToString()))
                .Select(x => x.ToString().Trim())
            );
        }
    }
}
