using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Assembly = System.Reflection.Assembly;

namespace SimpleJson
{
    /// <summary>
    /// Represents the java script serialization strategy.
    /// </summary>
    [GeneratedCodeAttribute("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy
    {
        /// <summary>
        /// Trieds to seriazlize.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        bool TrySerializeNonPrimitiveObject(object input, out object output);

        /// <summary>
        /// Deserailizes the specified value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        object DeserializeObject(object value, Type type);
    }
}
