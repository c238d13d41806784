/*
 * Decides signing rights for the current user by comparing the Guid made from the user's login
 * with the id carried by a signature definition or a display entry. The display-level check also
 * requires the entry to be signable, checked and not yet signed. Person titles and the signable
 * collection are passed through unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;
using Visualizer.Tools;

namespace ExternalViewer.Signatures
{
    class LoodsmanSignatureProxy : ISignatureProxy
    {
        private readonly IUser _mUser;
        public LoodsmanSignatureProxy(IUser user)
        {
            _mUser = user;
        }
        //Используется при добавлении новой подписи. Можно ли _ЭТУ_ подпись подписать. 
        public bool CanSign(XpsSignatureDefinition sd)
        {
            // The login is converted to a Guid on each call, so the result follows the user's
            // current login.
            Guid userId = Utils.LoginToGuid(_mUser.GetLogin());
            return userId.Equals(sd.SpotId);
        }
        public bool CanSign(SignatureDisplayParams signatureDisplayParam)
        {
            Guid loginId = Utils.LoginToGuid(_mUser.GetLogin());
            return loginId.Equals(signatureDisplayParam.SignerId)
            && signatureDisplayParam.CanUserSign
            && signatureDisplayParam.IsChecked
            && !signatureDisplayParam.IsSigned;
        }
        public string GetPersonTitleForDefinition(XpsSignatureDefinition signatureDefinition)
        {
            return signatureDefinition.RequestedSigner;
        }
        public string GetPersonTitleForSignature(Guid? spotId, string signerName)
        {
            return signerName;
        }
        /// <summary>
        /// Returns the same collection instance, so no entry is filtered out.
        /// </summary>
        public Collection<SignatureDisplayParams> GetSignableCollection(Collection<SignatureDisplayParams> signatureDisplayParamses)
        {
            return signatureDisplayParamses;
        }
    }
}
