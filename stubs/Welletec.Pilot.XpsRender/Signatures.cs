// Stand-in for the maker's signature engine (Welletec.Pilot.XpsRender.Signatures and .External),
// not the engine itself: reading, defining and making digital signatures is its work, so these
// members change nothing in the document and find no signatures in it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.Common;
using Welletec.Pilot.XpsRender.External;

namespace Welletec.Pilot.XpsRender.Signatures
{
    public interface ISignatureViewModel
    {
    }

    /// <summary>Gives the renderer the factory of the document it shows.</summary>
    public class SignatureHandler
    {
        public ISignatureFactory Factory { get; set; }
    }

    public class DigitalSignature
    {
    }

    public enum SignResult
    {
        Ok,
        DocumentInUse,
        Failed
    }

    public class SignatureException : Exception
    {
        public SignatureException(string message) : base(message)
        {
        }
    }

    public interface ISignatureFactory
    {
        ISignatureProxy GetProxy();
        ISignatureBuilder GetBuilder(ISignatureManager signatureManager, IExceptionListener exceptionListener, ISignaturesLoadedListener loadedListener);
        ISignatureDefinitionDlgPicker GetDefinitionDlgPicker();
        ISigningListener GetSigningListener(ISignaturesLoadedListener onSignaturesLoadedListener);
    }

    public interface ISignatureDefinitionDlgPicker
    {
        void ShowDialog();
    }

    public interface ISigningListener
    {
        void OnSigningCompleted(bool isCancelled, List<DigitalSignature> digitalSignatures);
    }

    public class XpsSignaturesHelper
    {
        public XpsSignaturesHelper(ISignatureProxy signatureProxy)
        {
        }

        public Collection<SignatureDisplayParams> GetSignatureDisplayParams(Stream stream)
        {
            return new Collection<SignatureDisplayParams>();
        }

        public SignResult MergeDigitalSignatures(List<DigitalSignature> digitalSignatures, Stream stream)
        {
            return SignResult.Ok;
        }

        public void RemoveSignaturesAndDefinitions(Stream stream)
        {
        }

        public void AddDefinitions(List<XpsSignatureDefinition> definitions, Stream stream)
        {
        }

        public void SignAs(Collection<SignatureDisplayParams> signatures, Stream stream)
        {
        }
    }
}

namespace Welletec.Pilot.XpsRender.External
{
    /// <summary>Writes a rotated document back where it came from.</summary>
    public interface IRotationSaver
    {
        void SaveRotation(Stream rotatedStream);
    }

    /// <summary>One signature place of a document, as it is shown.</summary>
    public class SignatureDisplayParams
    {
        public Guid? SignerId { get; set; }
        public string SignerName { get; set; }
        public string Role { get; set; }
        public bool IsSigned { get; set; }
        public DateTime? SignDate { get; set; }
        public bool IsValid { get; set; }
        public bool CanUserSign { get; set; }
        public bool IsChecked { get; set; }
    }

    public interface ISignatureProxy
    {
        bool CanSign(XpsSignatureDefinition signatureDefinition);
        bool CanSign(SignatureDisplayParams signatureDisplayParams);
        string GetPersonTitleForDefinition(XpsSignatureDefinition signatureDefinition);
        string GetPersonTitleForSignature(Guid? spotId, string signerName);
        Collection<SignatureDisplayParams> GetSignableCollection(Collection<SignatureDisplayParams> signatureDisplayParams);
    }

    public interface ISignaturesLoadedListener
    {
        void OnSignaturesLoaded();
    }

    public interface ISignatureManager
    {
    }

    public interface ISignatureBuilder
    {
    }

    public class EmbeddedSignatureBuilder : ISignatureBuilder
    {
        public EmbeddedSignatureBuilder(ISignatureManager signatureManager, ISignaturesLoadedListener loadedListener)
        {
        }
    }
}
