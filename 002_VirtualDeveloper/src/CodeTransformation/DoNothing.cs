/*
 * Returns the line unchanged and ignores the added text, acting as a no-op transformer.
 */
namespace VirtualDeveloper.CodeTransformation {
    public class DoNothing : ILineTransformer {
        public string ModifyLine(string code, string toAdd) {
            return code;
        }
    }
}
