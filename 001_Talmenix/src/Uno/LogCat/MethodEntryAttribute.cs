/*
 * Marks static methods with a description and arguments, and gathers every marked method in the
 * executing assembly into MethodEntrys. The scan runs once, in the static constructor, when the
 * type is first used. ToString joins the description and arguments with ", "; for example,
 * ("Clear", 1, true) gives "Clear, 1, True".
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Talmenix.Uno.LogCat
{
    /// <summary>
    /// 模拟 Java 中的一些反射情况, 该方法包装了一次反射功能, 之后该方法将会直接调用.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public class MethodEntryAttribute : Attribute
    {
        static MethodEntryAttribute()
        {
            MethodEntrys = GetMethodEntrys();
        }

        public MethodEntryAttribute(string description, params object[] args)
        {
            Description = description;
            Args = args;
        }

        public string Description { get; private set; }
        public object[] Args { get; private set; }

        /// <summary>
        /// 程序集中所有标注了该特性的静态方法
        /// </summary>
        public static List<KeyValuePair<MethodEntryAttribute, MethodInfo>> MethodEntrys { get; private set; }

        public override string ToString()
        {
            var par = Description;
            foreach (var arg in Args)
            {
                par += ", " + arg;
            }
            return par;
        }

        /// <summary>
        /// Only static methods declared directly on each type, public or not, are collected.
        /// Instance methods are never included. Each attribute instance found on a method adds one
        /// pair to the list.
        /// </summary>
        private static List<KeyValuePair<MethodEntryAttribute, MethodInfo>> GetMethodEntrys()
        {
            // 遍历整个程序集, 然后获取相应的方法.
            List<KeyValuePair<MethodEntryAttribute, MethodInfo>> mes = new List<KeyValuePair<MethodEntryAttribute, MethodInfo>>();

            Assembly exec = Assembly.GetExecutingAssembly();
            Type[] types = exec.GetTypes();
            foreach (var type in types)
            {
                MethodInfo[] methodInfos = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public |
                                                                   BindingFlags.NonPublic | BindingFlags.Static);
                foreach (var methodInfo in methodInfos)
                {
                    object[] values = methodInfo.GetCustomAttributes(typeof (MethodEntryAttribute), false);
                    foreach (var value in values)
                    {
                        MethodEntryAttribute mea = value as MethodEntryAttribute;
                        mes.Add(new KeyValuePair<MethodEntryAttribute, MethodInfo>(mea, methodInfo));
                    }
                }
            }

            return mes;
        }
    }
}
