/*
 * IUnknown-based, read-only view of one signature: fio and role, signed, valid and mine flags, and
 * SignDate beside HaveSignDate.
 */
using System;
using System.Runtime.InteropServices;

namespace Visualizer
{
    [Guid("A87F0BC0-CC06-42B7-893E-1852BB7D32AB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignature
    {
        string Fio { get; }
        string Role { get; }
        bool IsSigned { get; }
        bool HaveSignDate { get; }
        DateTime SignDate { get; }
        bool IsValid { get; }
        bool IsMine { get; }
    }
}
