namespace Talmenix.Product
{
    /// <summary>
    /// Where the banner ad shows; the natives take it by its number.
    /// </summary>
    public enum ADPosition
    {
        TOP_CENTER
    }
}
