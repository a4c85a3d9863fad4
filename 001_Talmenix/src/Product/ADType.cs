namespace Talmenix.Product
{
    /// <summary>
    /// Ad data kinds, passed to the natives by number; no kind is named yet.
    /// </summary>
    public enum ADType
    {
    }
}
