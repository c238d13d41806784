using System;
using System.Runtime.InteropServices;

namespace Visualizer
{
    /// <summary>
    /// One annotation as the host reads it: its author's login, its text and its date.
    /// </summary>
    [Guid("ED634BF8-2210-4C30-AB8A-AD70D699BAFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnnotation
    {
        string Login { get; }
        string Text { get; }
        DateTime Date { get; }
    }
}
