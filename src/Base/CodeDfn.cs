/*
 * Holds shared string constants: one space and a CRLF line break.
 */
namespace LorsaNo.Base
{
    class CodeDfn
    {
        public const string BlankSpace = " ";
        public const string StrEnter = "\r\n";

    }
}
