/// <summary>
/// The reason for creating this class is tha C# 4.0 is not availble in Unity.
/// </summary>
public class Tuple<TA, TB>
{
    /// <summary>
    /// Both values are fixed here; the setters are private.
    /// </summary>
    public Tuple(TA a, TB b)
    {
        A = a;
        B = b;
    }

    public TA A { get; private set; }

    public TB B { get; private set; }
}
