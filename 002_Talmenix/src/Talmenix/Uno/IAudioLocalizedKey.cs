/*
 * Single-method contract whose GetKey returns a key string.
 */
using UnityEngine;
using Talmenix.Uno;
namespace Talmenix.Uno
{
    public interface IAudioLocalizedKey
    {
        string GetKey();
    }
}
