/*
 * Unloads audio by one name, by several names passed as params, or all at once.
 */
using UnityEngine;
using Talmenix.Uno;


namespace Talmenix.Uno
{
    public interface IAudioUnload
    {
        void Unload(string name);
        void Unload(params string[] names);
        void UnloadAll();
    }
}
