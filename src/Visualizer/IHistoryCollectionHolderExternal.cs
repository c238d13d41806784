/*
 * Gives a file's history entries by file index and history index, as bool-returning calls with out
 * results.
 */
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    public interface IHistoryCollectionHolderExternal
    {
        string GetLastError();
        bool GetHistoryCount(int fileIndex, out int count);
        bool GetHistory(int fileIndex, int historyIndex, out IHistoryExternal historyItem);
    }
}
