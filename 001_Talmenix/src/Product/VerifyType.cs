namespace Talmenix.Product
{
    /// <summary>
    /// Parent checks that BabyIOS.ShowVerify can show.
    /// </summary>
    public enum VerifyType
    {
        KidVerify
    }
}
