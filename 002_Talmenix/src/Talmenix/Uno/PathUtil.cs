/*
 * Joins path segments: Build folds each segment into the running path through Combine and finally
 * turns every backslash into a forward slash. Combine rejects null arguments and characters from
 * Path.GetInvalidPathChars. CombinePathNoCheck then inserts a "/" between the parts unless the
 * left part already ends in a separator, and a rooted right part replaces everything before it.
 */
using System;
using System.IO;
using UnityEngine;

namespace Talmenix.Uno
{
    public static class PathUtil
    {
        /// <summary>
        /// Build path
        /// </summary>
        /// <param name="path">root path</param>
        /// <param name="paths">relative paths</param>
        /// <returns>The built path</returns>
        public static string Build(string path, params string[] paths)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (paths == null)
                throw new ArgumentNullException("paths");

            // With no segments the root comes back as given, without the backslash conversion.
            if (paths.Length == 0) return path;
            string str = path;
            for (int i = 0; i < paths.Length; ++i)
            {
                str = PathUtil.Combine(str, paths[i]);
            }
            // Example: Build("a\\b", "c", "d") joins to "a\\b/c/d" and is returned as "a/b/c/d".
            return str.Replace("\\", "/");
        }

        /// <summary>
        /// Combine two paths.
        /// </summary>
        /// <param name="path1">path1</param>
        /// <param name="path2">path2</param>
        /// <returns>The result path.</returns>
        public static string Combine(string path1, string path2)
        {
            if (path1 == null)
                throw new ArgumentNullException("path1");
            if (path2 == null)
                throw new ArgumentNullException("path2");
            // These shortcuts run before the invalid-character checks, so the non-empty side is
            // returned unchecked.
            if (path1.Length == 0)
                return path2;
            if (path2.Length == 0)
                return path1;

            if (path1.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                throw new ArgumentException("Illegal characters in path1.");

            if (path2.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                throw new ArgumentException("Illegal characters in path2.");
            return CombinePathNoCheck(path1, path2);
        }

        static string CombinePathNoCheck(string path1, string path2)
        {
            if (path2.Length == 0)
                return path1;
            if (path1.Length == 0)
                return path2;

            // Example: Combine("a", "/x") returns "/x", and any later Build segments are appended
            // to "/x".
            if (Path.IsPathRooted(path2))
                return path2;

            char ch = path1[path1.Length - 1];

            // On Windows the volume separator is ':', so "C:" and "x" join to "C:x" without a
            // slash.
            if (ch != Path.DirectorySeparatorChar &&
                ch != Path.AltDirectorySeparatorChar &&
                ch != Path.VolumeSeparatorChar)
                return path1 + "/" + path2;
            else
                return path1 + path2;

        }
    }
}
