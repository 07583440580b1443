/*
 * Applies a level of random edits to files under a directory. It picks every n-th matching file,
 * builds a fresh Developer for each one, reads the file, rewrites its lines with filler words as
 * the added text, and saves the result over the original. Files are processed in parallel, each
 * with its own Developer and transformers.
 */
using System;
using System.Threading.Tasks;
using VirtualDeveloper.CodeTransformation;
using VirtualDeveloper.Filters;

namespace VirtualDeveloper {
    internal class WorkingDeveloper : IWorkingDeveloper {
        private readonly string directory;
        private readonly string filter;
        private readonly IFileAdapter fileAdapter;

        public WorkingDeveloper(string directory, string filter = "*.cs") : this(directory, filter, new FileAdapter()) {
        }

        internal WorkingDeveloper(string directory, string filter, IFileAdapter fileAdapter) {
            this.directory = directory;
            this.fileAdapter = fileAdapter;
            this.filter = filter;
        }

        private static string[] Words() {
            const string words = @"Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages, and more recently with desktop publishing software like Aldus PageMaker including versions of Lorem Ipsum.";
            // Splitting on spaces and newlines and dropping empty entries gives single words that
            // keep their punctuation, such as "industry.", and these are cycled as the added text.
            return words.Split(new[] { Environment.NewLine, " " }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void LittleChanges() {
            // Every 6th file is edited; six of the eight picks leave a line as is, one duplicates
            // it, and one goes to ReplaceCode, which keeps the line the first time and replaces it
            // with a word afterwards.
            ChangeFiles(6, () => new Developer(new RandomEnumerable<ILineTransformer>(new ReplaceCode(), new DuplicateLine(), new DoNothing(), new DoNothing(), new DoNothing(), new DoNothing(), new DoNothing(), new DoNothing())));
        }
        public void StandardChanges() {
            // Every 2nd file is edited; half of the picks leave the line alone, and the two
            // ReplaceCode instances each keep their own first-call state.
            ChangeFiles(2, () => new Developer(new RandomEnumerable<ILineTransformer>(new ReplaceCode(), new AddCodeToBeginning(), new DoNothing(), new ReplaceCode(), new AddCodeToEndAndBeginnning(), new DoNothing(), new DoNothing(), new DoNothing())));
        }

        public void BigChanges()
        {
            // Every file is edited, and every pick changes the line except the first one that
            // ReplaceCode handles.
            ChangeFiles(1, () => new Developer(new RandomEnumerable<ILineTransformer>(new ReplaceCode(), new AddCodeToBeginning(), new AddCodeToEnd(), new DuplicateLine())));
        }

        private void ChangeFiles(int everyLineCount, Func<Developer> developerFactory) {
            // The factory is called once per file, so no transformer state is shared between the
            // parallel bodies.
            Parallel.ForEach(new LineSkipper<string>(fileAdapter.GetFiles(directory, filter), everyLineCount), file => {
                fileAdapter.SaveToFile(file, developerFactory().Code(fileAdapter.ReadAllText(file), Words()));
            });
        }
    }
}
