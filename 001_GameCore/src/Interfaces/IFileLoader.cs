/*
 * Contract for reading a file's lines and deciding which lines are accepted.
 */
using System.Collections.Generic;

namespace GameCore.Interfaces
{
    public interface IFileLoader
    {

        List<string> LoadFileLines(string path);
        bool CanAddLine(string line);

    }
}
