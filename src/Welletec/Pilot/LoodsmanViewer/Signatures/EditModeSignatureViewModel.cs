/*
 * A SignatureViewModel for editing that always reports itself as writable and unsigned, built on a
 * new SignatureHandler and an EmptyLoadingChanger.
 */
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.LoodsmanViewer.Signatures
{
    internal class EditModeSignatureViewModel : SignatureViewModel
    {
        /// <summary>
        /// Each instance gets its own new SignatureHandler.
        /// </summary>
        public EditModeSignatureViewModel() : base(new SignatureHandler(), new EmptyLoadingChanger())
        {
        }

        public override bool IsReadOnly { get { return false; } }
        public override bool IsSigned() { return false; }
    }
}
