using System.Collections.Generic;
using System.Linq;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class Utils
    {
        /// <summary>
        /// Pads each column to its widest cell so that the rows line up; one string per row.
        /// </summary>
        public static List<string> FormatAsGrid(List<List<string>> rows)
        {
            var columnCount = rows.Count == 0 ? 0 : rows.Max(row => row.Count);
            var widths = Enumerable.Range(0, columnCount)
                .Select(column => rows.Max(row => column < row.Count ? row[column].Length : 0))
                .ToArray();

            return rows.Select(row => string.Join(" ", row.Select((cell, column) => cell.PadRight(widths[column]))).TrimEnd()).ToList();
        }
    }
}
