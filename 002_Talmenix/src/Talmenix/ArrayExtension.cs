/*
 * Picks random elements from a list and shuffles it in place, using UnityEngine.Random. GetRandom
 * draws until the value is not in exclude. GetRandomArray calls it repeatedly, adding the values
 * chosen so far to the exclusions, so its results are distinct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Talmenix {
    public static partial class ArrayExtension {
        /// <summary>
        /// count must not exceed the number of distinct values left after exclude, or this loop
        /// never ends.
        /// </summary>
        public static T[] GetRandomArray<T>(this IList<T> list, int count, params T[] exclude) {
            List<T> result = new List<T>();
            while(result.Count < count) {
                List<T> excluded = new List<T>(result);
                if(exclude != null) {
                    excluded.AddRange(exclude);
                }

                result.Add(list.GetRandom(excluded.ToArray()));
            }

            return result.ToArray();
        }

        public static T GetRandom<T>(this IList<T> array, params T[] exclude) {
            if (array == null || array.Count == 0) {
                return default(T);
            }

            T value = default(T);

            // Retries until a value outside exclude turns up, so at least one element must not be
            // excluded or this never returns. A drawn null element throws on Equals when exclude
            // is non-empty.
            while (true) {
                // 不允许是exclude内的值
                bool notExcluded = true;
                value = array[UnityEngine.Random.Range(0, array.Count)];
                for (int i = 0; exclude != null && i < exclude.Length; i++) {
                    if (value.Equals(exclude[i])) {
                        notExcluded = false;
                        break;
                    }
                }

                // 不是exclude内的值，结束循环
                if (notExcluded) {
                    break;
                }
            }

            return value;
        }

        public static void Shuffle<T>(this IList<T> list) {
            int n = list.Count;
            // Fisher–Yates from the end; the int Random.Range excludes its max, so k lies in 0..n.
            // Example: for 3 items, n is 2 with k in 0..2, then 1 with k in 0..1, then the loop
            // stops.
            while (n-- > 1) {
                int k = UnityEngine.Random.Range(0, n + 1);
                T value = list[n];
                list[n] = list[k];
                list[k] = value;
            }
        }
    }
}
