/*
 * One history entry, read through four bool-returning getters: fio, date, reason and file name.
 */
using System;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    public interface IHistoryExternal
    {
        bool GetFio(out string fio);
        bool GetDate(out DateTime date);
        bool GetReason(out string reason);
        bool GetFile(out string fileName);
    }
}
