/*
 * Reacts to a finished signing. After a cancellation it does nothing. Otherwise it first notifies
 * the loaded listener and then hands the new signatures to the document-changed listener.
 */
using System.Collections.Generic;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;

namespace Visualizer.Signatures
{
    class LoodsmanSigningListener : ISigningListener
    {
        private readonly ISignaturesLoadedListener _mOnSignaturesLoadedListener;
        private readonly IDocumentChangedListener _mDocChangedListener;

        public LoodsmanSigningListener(ISignaturesLoadedListener signaturesLoadedListener, IDocumentChangedListener docChangedListener)
        {
            _mOnSignaturesLoadedListener = signaturesLoadedListener;
            _mDocChangedListener = docChangedListener;
        }
        public void OnSigningCompleted(bool isCancelled, List<DigitalSignature> digitalSignature)
        {
            if (isCancelled)
                return;
            _mOnSignaturesLoadedListener.OnSignaturesLoaded();
            // The signature list is forwarded exactly as received, with no null or empty check
            // here.
            _mDocChangedListener.OnSignaturesChanged(digitalSignature);
        }
    }
}
