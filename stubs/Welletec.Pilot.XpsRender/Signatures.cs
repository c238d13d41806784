// Stand-in for the maker's signature engine (Welletec.Pilot.XpsRender.Signatures and .External),
// not the engine itself: it keeps signature definitions and digital signatures in the XPS package
// through the framework's System.Windows.Xps.Packaging, signing with the current user's
// certificate. Merging signatures made by the renderer's signing dialog is left out, as the
// stand-in renderer has no such dialog.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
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
        private readonly ISignatureProxy _signatureProxy;

        public XpsSignaturesHelper(ISignatureProxy signatureProxy)
        {
            _signatureProxy = signatureProxy;
        }

        /// <summary>One entry per signature definition, with the signature made for it, if any.</summary>
        public Collection<SignatureDisplayParams> GetSignatureDisplayParams(Stream stream)
        {
            return Use(stream, FileAccess.Read, document =>
            {
                var result = new Collection<SignatureDisplayParams>();
                foreach (var definition in FixedDocument(document).SignatureDefinitions)
                {
                    var signature = document.Signatures.FirstOrDefault(s => s.Id == definition.SpotId);
                    result.Add(new SignatureDisplayParams
                    {
                        SignerId = definition.SpotId,
                        SignerName = _signatureProxy.GetPersonTitleForDefinition(definition),
                        Role = definition.Intent,
                        CanUserSign = _signatureProxy.CanSign(definition),
                        IsSigned = signature != null,
                        SignDate = signature != null ? signature.SigningTime : (DateTime?)null,
                        IsValid = signature != null && signature.Verify() == VerifyResult.Success,
                    });
                }
                return result;
            });
        }

        public SignResult MergeDigitalSignatures(List<DigitalSignature> digitalSignatures, Stream stream)
        {
            return SignResult.Ok;
        }

        public void RemoveSignaturesAndDefinitions(Stream stream)
        {
            Use(stream, FileAccess.ReadWrite, document =>
            {
                foreach (var signature in document.Signatures.ToList())
                    document.RemoveSignature(signature);
                var fixedDocument = FixedDocument(document);
                foreach (var definition in fixedDocument.SignatureDefinitions.ToList())
                    fixedDocument.RemoveSignatureDefinition(definition);
                fixedDocument.CommitSignatureDefinition();
                return true;
            });
        }

        public void AddDefinitions(List<XpsSignatureDefinition> definitions, Stream stream)
        {
            Use(stream, FileAccess.ReadWrite, document =>
            {
                var fixedDocument = FixedDocument(document);
                foreach (var definition in definitions)
                    fixedDocument.AddSignatureDefinition(definition);
                fixedDocument.CommitSignatureDefinition();
                return true;
            });
        }

        /// <summary>Signs once for each entry not signed yet, with its signer id as the signature's id.</summary>
        public void SignAs(Collection<SignatureDisplayParams> signatures, Stream stream)
        {
            Use(stream, FileAccess.ReadWrite, document =>
            {
                var certificate = GetUserCertificate();
                foreach (var signature in signatures.Where(s => !s.IsSigned))
                    document.SignDigitally(certificate, true, XpsDigSigPartAlteringRestrictions.None, signature.SignerId.Value);
                return true;
            });
        }

        /// <summary>
        /// Opens the document on the stream for the work and closes it before returning, so a change
        /// is in the stream; the stream itself stays open.
        /// </summary>
        internal static T Use<T>(Stream stream, FileAccess access, Func<XpsDocument, T> work)
        {
            var package = Package.Open(stream, FileMode.Open, access);
            try
            {
                var document = new XpsDocument(package);
                try
                {
                    return work(document);
                }
                finally
                {
                    document.Close();
                }
            }
            finally
            {
                package.Close();
            }
        }

        private static IXpsFixedDocumentReader FixedDocument(XpsDocument document)
        {
            return document.FixedDocumentSequenceReader.FixedDocuments[0];
        }

        /// <summary>The first certificate with a private key in the current user's personal store.</summary>
        private static X509Certificate2 GetUserCertificate()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var certificate = store.Certificates.Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey);
                if (certificate == null)
                    throw new SignatureException("No certificate with a private key in the current user's store");
                return certificate;
            }
            finally
            {
                store.Close();
            }
        }
    }
}

namespace Welletec.Pilot.XpsRender.External
{
    public static class SignatureUtils
    {
        public static bool HasSignature(Stream stream)
        {
            return Signatures.XpsSignaturesHelper.Use(stream, FileAccess.Read, document => document.Signatures.Count > 0);
        }
    }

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
