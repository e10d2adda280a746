using System.ComponentModel;
using System.Linq;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Throws when the text does not convert to T.
        /// </summary>
        public static T ConvertTo<T>(this string value)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }

        public static bool TryConvertTo<T>(this string value, out T result)
        {
            try
            {
                result = value.ConvertTo<T>();
                return true;
            }
            catch (System.Exception)
            {
                result = default;
                return false;
            }
        }

        /// <summary>
        /// Upper-cases the first letter of each word, so "Hoarding bug" gives "Hoarding Bug".
        /// </summary>
        public static string FormatCapitalization(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return string.Join(' ', value.Split(' ').Select(word => word.Length == 0 ? word : char.ToUpperInvariant(word[0]) + word[1..]));
        }

        public static string RichColor(this string value, string color)
        {
            return $"<color={color}>{value}</color>";
        }
    }
}
