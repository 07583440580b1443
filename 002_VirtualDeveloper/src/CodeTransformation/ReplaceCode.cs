/*
 * Keeps the first line it is given and replaces every later one with the added text, because
 * flipFlop starts false and is set only on that first call; the state belongs to the instance, so
 * it carries across every line the instance sees.
 */
namespace VirtualDeveloper.CodeTransformation {
    public class ReplaceCode : ILineTransformer {
        private bool flipFlop;

        public string ModifyLine(string code, string toAdd) {
            if (flipFlop) {
                return toAdd;
            } else {
                flipFlop = !flipFlop;
                return code;
            }
        }
    }
}
