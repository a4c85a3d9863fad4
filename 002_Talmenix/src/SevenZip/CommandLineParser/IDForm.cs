/*
 * Plain data holders. SwitchResult records a switch outcome, CommandForm pairs an identifier
 * string with a mode flag, and CommandSubCharsSet holds a character string with an empty-allowed
 * flag.
 */
using System.Collections;
namespace SevenZip.CommandLineParser
{
    public class SwitchResult
    {
        public bool ThereIs;
        public bool WithMinus;
        /// <summary>
        /// Untyped list, so its elements come back as object and need a cast.
        /// </summary>
        public ArrayList PostStrings = new ArrayList();
        public int PostCharIndex;

        public SwitchResult()
        {
            ThereIs = false;
        }
    }

    public class CommandForm
    {
        public string IDString = "";
        public bool PostStringMode;

        public CommandForm(string idString, bool postStringMode)
        {
            IDString = idString;
            PostStringMode = postStringMode;
        }
    }

    class CommandSubCharsSet
    {
        public string Chars = "";
        public bool EmptyAllowed;
    }

}
