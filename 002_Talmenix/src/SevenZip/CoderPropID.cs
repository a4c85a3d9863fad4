namespace SevenZip
{
  /// <summary>
  /// Only DefaultProp has an explicit value, and the rest count up by one: DictionarySize is 1,
  /// NumFastBytes 8 and EndMarker 14. Reordering members changes every later ID.
  /// </summary>
  public enum CoderPropID
  {
    /// <summary>
    /// Specifies the default property.
    /// </summary>
    DefaultProp = 0,
    /// <summary>
    /// Specifies size of dictionary.
    /// </summary>
    DictionarySize,
    /// <summary>
    /// Specifies size of memory for PPMd*.
    /// </summary>
    UsedMemorySize,
    Order,
    /// <summary>
    /// Specifies size of a block.
    /// </summary>
    BlockSize,
    /// <summary>
    /// Specifies number of position state bits for LZMA.
    /// </summary>
    PosStateBits,
    /// <summary>
    /// Specifies number of literal context bits for LZMA.
    /// </summary>
    LitContextBits,
    /// <summary>
    /// Specifies number of literal position bits for LZMA.
    /// </summary>
    LitPosBits,
    NumFastBytes,
    /// <summary>
    /// Specifies match finder. LZMA: "BT2", "BT4" or "BT4B".
    /// </summary>
    MatchFinder,
    /// <summary>
    /// Specifies the number of match finder cyckes.
    /// </summary>
    MatchFinderCycles,
    /// <summary>
    /// Specifies number of passes.
    /// </summary>
    NumPasses,
    Algorithm,
    /// <summary>
    /// Specifies the number of threads.
    /// </summary>
    NumThreads,
    /// <summary>
    /// Specifies mode with end marker.
    /// </summary>
    EndMarker
  };

}
