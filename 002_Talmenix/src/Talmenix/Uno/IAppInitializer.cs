/*
 * Single-method contract: implementers do their setup in a parameterless Initialize call.
 */
namespace Talmenix.Uno
{
    public interface IAppInitializer
    {
        void Initialize();
    }
}
