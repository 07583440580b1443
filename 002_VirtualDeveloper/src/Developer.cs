/*
 * Rewrites source text line by line: each line is paired with the next piece of new text from a
 * cycling list and passed to the next transformer from a supplied sequence, and the results are
 * joined back up. The transformer enumerator is created once in the constructor and advanced
 * across calls, so an instance keeps its position and each transformer keeps its own state across
 * every line it processes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VirtualDeveloper.CodeTransformation;
using VirtualDeveloper.Filters;

namespace VirtualDeveloper {
    internal class Developer {
        private readonly IEnumerator<ILineTransformer> lineTransformersEnumerator;

        public Developer(IEnumerable<ILineTransformer> lineTransformers)
        {
            lineTransformersEnumerator = lineTransformers.GetEnumerator();
        }

        /// <summary>
        /// An array of transformers is cycled in order, restarting at the first after the last.
        /// </summary>
        public Developer(params ILineTransformer[] lineTransformers)
        {
            lineTransformersEnumerator = new RoundRobinEnumerator<ILineTransformer>(lineTransformers);
        }

        public string Code()
        {
            using (var stream = GetType().Assembly.GetManifestResourceStream("VirtualDeveloper.ExistingCode.txt"))
            {
                using (var streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
        public string Code(string inputCode, params string[] newCodes)
        {
            // An empty list would leave the round-robin enumerator with nothing to yield, so a
            // single empty string is used instead.
            if (!newCodes.Any())
            {
                newCodes = new List<string> { string.Empty }.ToArray();
            }
            string[] lines = inputCode.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            var sb = new StringBuilder();
            var newCodesEnumerator = new RoundRobinEnumerator<string>(newCodes);
            foreach (string line in lines)
            {
                newCodesEnumerator.MoveNext();
                // The result of MoveNext is not checked, so the transformer sequence must yield
                // for every line, as the random and round-robin enumerators do.
                lineTransformersEnumerator.MoveNext();
                sb.AppendLine(lineTransformersEnumerator.Current.ModifyLine(line, newCodesEnumerator.Current));
            }
            // AppendLine leaves a newline after the last line, and TrimEnd removes it along with
            // any trailing whitespace; lines "a" and "b" with word "x" and AddCodeToEnd give "a x"
            // and "b x".
            return sb.ToString().TrimEnd();
        }
    }
}
