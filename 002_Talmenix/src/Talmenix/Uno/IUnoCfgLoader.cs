/*
 * Single-method contract: Load takes no arguments and returns a string.
 */
using UnityEngine;

namespace Talmenix.Uno
{
    public interface IUnoCfgLoader
    {
        string Load();
    }
}
