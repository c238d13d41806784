/*
 * Saves signature changes and signature definitions into the XPS file at a fixed path and reports
 * each save to the host through a start, then finish-or-cancel sequence. Both public handlers take
 * the shared lock, open the save session, rewrite the file through XpsSignaturesHelper, and then
 * close the session. The session calls are virtual, so a subclass can route them elsewhere while
 * the file handling stays the same. Every exception cancels the session and is then rethrown to
 * the caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.LoodsmanViewer.Compare;
using Welletec.Pilot.XpsRender.Signatures;
using Visualizer.Tools;

namespace Visualizer
{
    public class LoodsmanDocumentChangeListener: IDocumentChangedListener
    {
        protected readonly ILoodsman _loodsman;
        protected readonly ISignatureLoader _loader;
        /// <summary>
        /// Passed in from outside, so every listener given the same object serializes its saves
        /// against the others.
        /// </summary>
        protected readonly object _lockObject;
        protected readonly string _currentFileName;

        public LoodsmanDocumentChangeListener(ILoodsman loodsman, object locker, string fileName, ISignatureLoader loader)
        {
            _loodsman = loodsman;
            _lockObject = locker;
            _currentFileName = fileName;
            _loader = loader;
        }

        protected virtual void StartSaveFile()
        {
            _loodsman.StartSaveFile();
        }

        protected virtual void FinishDefinitionsSaving()
        {
            _loodsman.FinishSaveFile();
        }

        protected virtual void CancelSaveFile()
        {
            _loodsman.CancelSaveFile();
        }

        protected virtual void FinishSignaturesSaving()
        {            
            _loodsman.OnDocumentSigned();
            _loodsman.FinishSaveFile();
        }    

        /// <summary>
        /// Merges the given signatures into the file. A result of Ok or DocumentInUse counts as
        /// success. Any other result becomes a SignatureException, which the catch block turns into
        /// a cancel.
        /// </summary>
        public virtual void OnSignaturesChanged(List<DigitalSignature> digitalSignatures)
        {
            lock (_lockObject)
            {
                StartSaveFile();
                try
                {
                    // OpenOrCreate creates the file if it is missing. The finish call comes after
                    // this block, so the stream is already closed when the session is reported
                    // finished.
                    using (var fileStream = File.Open(_currentFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        var signResult =  new XpsSignaturesHelper(null).MergeDigitalSignatures(digitalSignatures, fileStream);
                        switch (signResult)
                        {
                            case SignResult.Ok:
                            case SignResult.DocumentInUse:
                                break;
                            default:
                                throw new SignatureException("Error when signing: " + signResult);
                        }
                    }
                    FinishSignaturesSaving();
                }
                catch (System.Exception)
                {
                    // Cancels the session that StartSaveFile opened.
                    CancelSaveFile();
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces every signature and definition in the file with the given definitions. It then
        /// reloads the signatures through the loader before the stream closes.
        /// </summary>
        public virtual void OnDefinitionChanged(List<XpsSignatureDefinition> signatureDefinitions)
        {
            lock (_lockObject)
            {
                StartSaveFile();
                try
                {
                    using (var fileStream = File.Open(_currentFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        var xpsSignatures = new XpsSignaturesHelper(null);
                        // Removing before adding ensures the file ends up holding only the new
                        // definitions, with no old signatures left over.
                        xpsSignatures.RemoveSignaturesAndDefinitions(fileStream);
                        xpsSignatures.AddDefinitions(signatureDefinitions, fileStream);
                        _loader.Load(fileStream);
                    }
                    FinishDefinitionsSaving();
                }
                catch(System.Exception)
                {
                    // Any failure, including one from the loader, ends the open session as
                    // cancelled before the exception goes on to the caller.
                    CancelSaveFile();
                    throw;
                }
            }  
        }
    }
}
