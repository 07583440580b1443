/*
 * Appends one space and the added text to the line, so code "a" with "x" gives "a x".
 */
namespace VirtualDeveloper.CodeTransformation {
    public class AddCodeToEnd : ILineTransformer {
        public string ModifyLine(string code, string toAdd) {
            return string.Format ("{0} {1}", code, toAdd);
        }
    }
}
