/*
 * Two click modes: MouseDown is 0 and the default, and MouseClick is 1.
 */
namespace Talmenix.Uno
{
    public enum AntiSpamClickMode
    {
        MouseDown,
        MouseClick,
    }
}
