/*
 * Plugin that reads and edits the signatures and signature definitions of one file, held open as a
 * single stream. Open opens the file, builds an XpsSignaturesHelper around a SignatureProxy that
 * permits everything, and caches the signature display list. Each editing call hands the stream to
 * the helper and then rereads that cache, which is what GetSignatureCount and GetSignature answer
 * from. Every other member uses state set by Open, and Close releases the stream.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;
using Proxy.Net;
using Proxy.Net.CrossPlatform;
using Visualizer.Tools;
using FileAccess = System.IO.FileAccess;

namespace Visualizer
{
    [Plugin]
    public class XpsSignatures : NonVisualPlugin, IXpsSignatures
    {
        /// <summary>
        /// Pass-through proxy: both CanSign checks allow signing, titles are the requested signer
        /// or the given signer name, and the signable collection comes back unchanged.
        /// </summary>
        private class SignatureProxy : ISignatureProxy
        {
            public bool CanSign(XpsSignatureDefinition sd)
            {
                return true;
            }

            public bool CanSign(SignatureDisplayParams signatureDisplayParam)
            {
                return true;
            }

            public string GetPersonTitleForDefinition(XpsSignatureDefinition signatureDefinition)
            {
                return signatureDefinition.RequestedSigner;
            }

            public string GetPersonTitleForSignature(Guid? spotId, string signerName)
            {
                return signerName;
            }

            public Collection<SignatureDisplayParams> GetSignableCollection(Collection<SignatureDisplayParams> signatureDisplayParamses)
            {
                return signatureDisplayParamses;
            }
        }
        

        /// <summary>
        /// Set by Open and handed to every helper call until Close.
        /// </summary>
        private Stream _fileStream;
        private XpsSignaturesHelper _signaturesHelper;
        private Collection<SignatureDisplayParams> _signatures;

        public void Open(string fileName, bool isReadonly)
        {
            var access = isReadonly ? FileAccess.Read : FileAccess.ReadWrite;
            // FileMode.Open throws when the file is missing, before the helper or cache is
            // replaced.
            _fileStream = File.Open(fileName, FileMode.Open, access);
            _signaturesHelper = new XpsSignaturesHelper(new SignatureProxy());
            ReadSignatures();
        }

        public void Close()
        {
            // Only the stream is closed; the helper and cached list stay, so counts still answer
            // from the last read.
            _fileStream.Close();
        }

        public void RemoveSignaturesAndDefinitions()
        {
            _signaturesHelper.RemoveSignaturesAndDefinitions(_fileStream);
            ReadSignatures();
        }

        public void AddDefinition(string login, string fio, string role, DateTime signBy)
        {
            // One definition per call. NotNull turns a null fio or role into an empty string, and
            // the spot id comes from Utils.LoginToGuid(login), the same guid SignAs matches
            // against.
            var defenitions = new List<XpsSignatureDefinition>
                {
                    new XpsSignatureDefinition
                        {
                            RequestedSigner = NotNull(fio),
                            Intent = NotNull(role), 
                            SignBy = signBy,
                            SpotId = Utils.LoginToGuid(login),
                        },
                };
            _signaturesHelper.AddDefinitions(defenitions, _fileStream);
            ReadSignatures();
        }

        public void SignAs(string login)
        {
            // Display params are read fresh from the stream, not from the cache. Each entry whose
            // SignerId equals the login's guid is signed on its own, so two matching entries mean
            // two helper SignAs calls; with no match, only the reread happens.
            foreach (var signatureDisplayParam in _signaturesHelper.GetSignatureDisplayParams(_fileStream))
            {
                if (signatureDisplayParam.SignerId != null 
                    && signatureDisplayParam.SignerId == Utils.LoginToGuid(login) )
                {
                    _signaturesHelper.SignAs(
                        new Collection<SignatureDisplayParams> { signatureDisplayParam },
                        _fileStream);
                }
            }
            ReadSignatures();
        }

        public int GetSignatureCount()
        {
            // LINQ Count over the cached collection from the last read.
            return _signatures.Count();
        }

        public ISignature GetSignature(int index)
        {
            // Wraps the cached entry in a new Signature on each call; an index outside 0 to
            // count-1 throws from the Collection indexer.
            return new Signature(_signatures[index]);
        }

        private string NotNull(string origin)
        {
            return origin ?? string.Empty;
        }

        private void ReadSignatures()
        {
            // Replaces the cache with the helper's current view of the stream; it runs at the end
            // of Open and of each edit.
            _signatures = _signaturesHelper.GetSignatureDisplayParams(_fileStream);
        }
    }
}
