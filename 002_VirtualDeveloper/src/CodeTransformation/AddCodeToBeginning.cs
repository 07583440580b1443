/*
 * Prefixes the line with the added text and one space, so code "a" with "x" gives "x a".
 */
namespace VirtualDeveloper.CodeTransformation {
    public class AddCodeToBeginning : ILineTransformer {
        public string ModifyLine(string code, string toAdd) {
            return string.Format ("{0} {1}", toAdd, code);
        }
    }
}
