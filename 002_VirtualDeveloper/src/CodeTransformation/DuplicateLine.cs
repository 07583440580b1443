/*
 * Repeats the line twice, joined by a hard-coded CR LF pair whatever Environment.NewLine is, and
 * ignores the added text.
 */
namespace VirtualDeveloper.CodeTransformation {
    public class DuplicateLine : ILineTransformer {
        public string ModifyLine(string code, string toAdd) {
            return string.Format("{0}\r\n{1}", code, code);
        }
    }
}
