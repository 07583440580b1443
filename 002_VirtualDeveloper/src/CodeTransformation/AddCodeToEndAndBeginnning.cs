/*
 * Wraps the line in the added text on both sides, space-separated, so code "a" with "x" gives "x a
 * x".
 */
namespace VirtualDeveloper.CodeTransformation {
    public class AddCodeToEndAndBeginnning : ILineTransformer {
        public string ModifyLine(string code, string toAdd) {
            return string.Format("{0} {1} {2}", toAdd, code, toAdd);
        }
    }
}
