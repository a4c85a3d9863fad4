/*
 * Array helpers: slicing through LINQ Skip and Take, joining elements into a string, and a
 * null-or-empty check.
 */
using System.Linq;

namespace Talmenix {
    public static partial class ArrayExtension {
        /// <summary>
        /// A length of -1 means the rest of the array. Example: {1,2,3,4}.SubArray(1, 2) gives
        /// {2,3}, and a startIndex past the end gives an empty array.
        /// </summary>
        public static T[] SubArray<T>(this T[] array, int startIndex, int length = -1) {
            if (length == -1) {
                return array.Skip(startIndex).ToArray();
            }

            return array.Skip(startIndex).Take(length).ToArray();
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static string ToString<T>(this T[] array, string separator = " ") {
            // A call with no argument resolves to object.ToString, since instance methods win over
            // extension methods, so this runs only when a separator is passed. A null element
            // throws for non-string arrays.
            if (array is string[]) {
                return string.Join(separator, array as string[]);
            }

            return string.Join(separator, array.Select(a => { return a.ToString(); }).ToArray());
        }

        /// <summary>
        /// 判断数组是否为空
        /// </summary>
        public static bool IsNullOrEmpty<T>(T[] array) {
            // Declared without this, so it is called as ArrayExtension.IsNullOrEmpty(array), not
            // on the array.
            if (array == null || array.Length == 0) {
                return true;
            }
            return false;
        }
    }
}
