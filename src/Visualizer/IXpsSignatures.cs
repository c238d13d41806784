/*
 * Cross-platform contract, identified by a fixed Guid, for signing a file opened by name,
 * optionally read-only: definitions are added or removed, signing is done per login, signatures
 * are read back, and the file is closed.
 */
using System;
using System.Runtime.InteropServices;
using Welletec.Pilot.XpsRender;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    [Guid("F8D2E66E-1969-4B2F-A63E-D9F473A34DB4")]
    public interface IXpsSignatures : IHYCrossPlatformInterface
    {
        void Open(string fileName, bool isReadonly);
        void Close();
        void RemoveSignaturesAndDefinitions();
        void AddDefinition(string login, string fio, string role, DateTime signBy);
        void SignAs(string login);
        int GetSignatureCount();
        /// <summary>
        /// Pairs with GetSignatureCount to read signatures by index.
        /// </summary>
        ISignature GetSignature(int index);
    }
}
