/*
 * Supplies the signature subsystem with parts built from the user, the ILoodsman object and the
 * document-changed listener given at construction. Each call returns a new object. The proxy gets
 * the user, the definition picker gets the ILoodsman object and the listener, and the signing
 * listener gets the listener.
 */
using Welletec.Pilot.Common;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;
using ExternalViewer.Signatures;
using Visualizer.Tools;

namespace Visualizer.Signatures
{
    class LoodsmanSignatureFactory : ISignatureFactory
    {
        private readonly IUser _mUser;
        private readonly ILoodsman _mLoodsman;
        private readonly IDocumentChangedListener _mDdocumentChangedListener;
        public LoodsmanSignatureFactory(IUser user, ILoodsman loodsman, IDocumentChangedListener documentChangedListener)
        {
            _mUser = user;
            _mLoodsman = loodsman;
            _mDdocumentChangedListener = documentChangedListener;
        }
        public ISignatureProxy GetProxy()
        {
            return new LoodsmanSignatureProxy(_mUser);
        }
        public ISignatureBuilder GetBuilder(ISignatureManager signatureManager, IExceptionListener exceptionListener, ISignaturesLoadedListener loadedListener)
        {
            return new EmbeddedSignatureBuilder(signatureManager, loadedListener);
        }
        public ISignatureDefinitionDlgPicker GetDefinitionDlgPicker()
        {
            return new LoodsmanAddDefinitionDlgPicker(_mLoodsman, _mDdocumentChangedListener);
        }
        public ISigningListener GetSigningListener(ISignaturesLoadedListener onSignaturesLoadedListener)
        {
            // The signing listener reports completed signings to the same document-changed
            // listener that the definition picker uses.
            return new LoodsmanSigningListener(onSignaturesLoadedListener, _mDdocumentChangedListener);
        }
    }
}
