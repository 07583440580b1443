/*
 * File operations the working developer needs, kept behind an interface that WorkingDeveloper's
 * internal constructor accepts.
 */
using System.Collections.Generic;

namespace VirtualDeveloper {
    internal interface IFileAdapter
    {
        IEnumerable<string> GetFiles(string directory, string filter);
        void SaveToFile(string file, string newContent);
        string ReadAllText(string file);
    }
}
