/*
 * Builds one XPS signature definition for each user that the ILoodsman object returns and passes
 * the whole list to the document-changed listener in one call. Each definition takes its intent
 * from the user's role, its spot id from the Guid of the login, and its requested signer from the
 * user's name.
 */
using System.Collections.Generic;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.XpsRender.Signatures;
using Visualizer.Tools;

namespace Visualizer.Signatures
{
    class LoodsmanAddDefinitionDlgPicker : ISignatureDefinitionDlgPicker
    {
        private readonly ILoodsman _mLoodsman;
        private readonly IDocumentChangedListener _mDocumentChangedListener;
        public LoodsmanAddDefinitionDlgPicker(ILoodsman loodsman, IDocumentChangedListener documentChangedListener)
        {
            _mLoodsman = loodsman;
            _mDocumentChangedListener = documentChangedListener;
        }
        public void ShowDialog()
        {
            IUserCollectionHolder users = _mLoodsman.GetUsersForSignatureDefinitions();
            int count = users.GetCount();
            // With no users the listener is not called at all, so it never receives an empty list
            // from here.
            if (count == 0) return;
            var newDefinitions = new List<XpsSignatureDefinition>();
            for (int i = 0; i < count; i++)
                newDefinitions.Add(GetDefinitionFromUser(users.GetUser(i)));
            _mDocumentChangedListener.OnDefinitionChanged(newDefinitions);
        }
        internal XpsSignatureDefinition GetDefinitionFromUser(IUser user)
        {
            string userLogin = user.GetLogin();
            var userId = Utils.LoginToGuid(userLogin);
            var userFio = user.GetFio();
            // A null or empty name falls back to the login, so the requested signer is still
            // filled in.
            if (string.IsNullOrEmpty(userFio))
                userFio = user.GetLogin();
            return new XpsSignatureDefinition()
            {
                Intent = user.GetRole(),
                SpotId = userId,
                RequestedSigner = userFio
            };
        }
    }
}
