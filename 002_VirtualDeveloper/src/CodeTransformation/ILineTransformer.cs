/*
 * Contract for turning one source line plus a piece of text to add into its replacement, which may
 * span several lines.
 */
namespace VirtualDeveloper.CodeTransformation {
    public interface ILineTransformer {
        string ModifyLine(string code, string toAdd);
    }
}
