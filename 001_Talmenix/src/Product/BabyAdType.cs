/*
 * Declares only an empty public constructor and no other members.
 */
namespace Talmenix.Product
{
  public class BabyAdType
  {
    public BabyAdType()
    {
    }
  }
}
