/*
 * Wraps the file system behind IFileAdapter: it lists files matching a pattern through all
 * subdirectories, reads a file as text, and overwrites a file with new content.
 */
using System.Collections.Generic;
using System.IO;

namespace VirtualDeveloper {
    internal class FileAdapter : IFileAdapter {
        public IEnumerable<string> GetFiles(string directory, string filter)
        {
            return Directory.GetFiles(directory, filter, SearchOption.AllDirectories);
        }

        public void SaveToFile(string file, string newContent)
        {
            // FileMode.Create truncates an existing file or creates a new one, so the old content
            // is gone once the stream opens.
            using (var stream = File.Open(file, FileMode.Create, FileAccess.Write))
            {
                using (var streamWriter = new StreamWriter(stream))
                {
                    streamWriter.Write(newContent);
                }
            }
        }

        public string ReadAllText(string file)
        {
            return File.ReadAllText(file);
        }
    }
}
