/*
 * Wraps an IUser for the annotation subsystem. The constructor reads the user once: the login
 * becomes a Guid id, and the first character of the name becomes the user's mark, for example "K"
 * for a name starting with K. A null or empty name gives the mark "#". CanUserEdit grants editing
 * only when the annotation's second author entry parses as a Guid equal to that id.
 */
using System;
using System.Windows.Annotations;
using Welletec.Pilot.XpsRender.Annotations;
using Visualizer.Tools;

namespace ExternalViewer.Annotations
{
    public class LoodsmanAnnotationProxy : IAnnotationProxy
    {
        private readonly Guid _mUserId;
        private readonly string _mMark;
        private readonly IUser _mUser;

        public LoodsmanAnnotationProxy(IUser user)
        {
            _mUser = user;
            _mUserId = Utils.LoginToGuid(_mUser.GetLogin());
            string userFio = _mUser.GetFio();
            _mMark = string.IsNullOrEmpty(userFio) ? "#" : userFio.Substring(0, 1);
        }

        public string GetUserName()
        {
            return _mUser.GetFio();
        }

        public string GetUserMark()
        {
            return _mMark;
        }

        public Guid GetUserId()
        {
            return _mUserId;
        }

        public bool CanUserEdit(Annotation annotation)
        {
            //Неверный формат. Второй автор - id user'a
            if (annotation.Authors.Count < 2)
                return false;
            Guid id;
            // A second author that is not a valid Guid gives false instead of throwing.
            return Guid.TryParse(annotation.Authors[1], out id) && id.Equals(_mUserId);
        }
    }
}
