/*
 * Callback contract that receives a list of digital signatures or a list of XPS signature
 * definitions when either changes.
 */
using System.Collections.Generic;
using Welletec.Pilot.XpsRender.Signatures;


namespace Visualizer
{
    public interface IDocumentChangedListener
    {
        void OnSignaturesChanged(List<DigitalSignature> digitalSignatures);
        void OnDefinitionChanged(List<System.Windows.Xps.Packaging.XpsSignatureDefinition> signatureDefinitions);
    }
}
