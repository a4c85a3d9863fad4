/*
 * String codes matched against BabyAdvertismentData.MediaType when ranking and labelling ads.
 */
namespace Talmenix.Product
{
  public class BabyAdMediaType
  {
    //通龄
    public const string INDEPENDENT = "1";
    public const string ALL_AGE = "2";
    public const string ONE_AGE = "3";

    public BabyAdMediaType()
    {
    }
  }
}
