/*
 * Adapts the external API's boolean-plus-out-parameter calls to interfaces that return values
 * directly and throw on failure. Each call passes its boolean to ApiCheck. On false, ApiCheck
 * throws LoodsmanException with the error text of whichever object made the call. LoodsmanAdapter
 * covers the document-level API and hands out UserCollectionAdapter, which hands out UserAdapter,
 * all sharing one API object. FullScreenDataAdapter wraps the per-file data the same way. Saving
 * runs StartSaveFile and then FinishSaveFile, and a failure in either step cancels the save before
 * throwing.
 */
using System;
using System.Windows.Threading;
using Welletec.Pilot.LoodsmanViewer.Tools;

namespace Visualizer.Tools
{
    public class LoodsmanAdapter : ILoodsman
    {
        private readonly ILoodsmanApi _loodsmanApi;
        private readonly Dispatcher _currentDispatcher;

        public LoodsmanAdapter(ILoodsmanApi loodsmanApiEx)
        {
            // A null API falls back to EmptyLoodsmanApi, so later calls fail with its fixed
            // message instead of a NullReferenceException.
            _loodsmanApi = loodsmanApiEx ?? new EmptyLoodsmanApi();
            // Captures the dispatcher of the constructing thread. The two document notifications
            // are later run on it.
            _currentDispatcher = Dispatcher.CurrentDispatcher;
        }

        public IUserCollectionHolder GetUsersForSignatureDefinitions()
        {
            IUserCollectionHolderExternal holderExternal;
            // With EmptyLoodsmanApi this call returns false, so ApiCheck throws before any adapter
            // is created.
            ApiCheck(_loodsmanApi.GetUsersForSignatureDefinitions(out holderExternal), _loodsmanApi);
            return new UserCollectionAdapter(holderExternal, _loodsmanApi);
        }

        public int GetWindowHandle()
        {
            int handler;
            ApiCheck(_loodsmanApi.GetWindowHandle(out handler), _loodsmanApi);
            return handler;
        }

        public void StartSaveFile()
        {
            bool wasChanged;
            if (!_loodsmanApi.StartSaveFile(out wasChanged))
            {
                // The error text is read before CancelSaveFile, so the cancel call cannot
                // overwrite it. The cancel result is ignored, and an ApplicationException is
                // thrown rather than LoodsmanException.
                var err = _loodsmanApi.GetLastError();
                _loodsmanApi.CancelSaveFile();
                throw new ApplicationException(err);
            }
        }

        public void FinishSaveFile()
        {
            if (!_loodsmanApi.FinishSaveFile())
            {
                var err = _loodsmanApi.GetLastError();
                _loodsmanApi.CancelSaveFile();
                throw new ApplicationException(err);
            }
        }

        public void CancelSaveFile()
        {
            ApiCheck(_loodsmanApi.CancelSaveFile(), _loodsmanApi);
        }

        public string GetLastError()
        {
            return _loodsmanApi.GetLastError();
        }

        public void OnDocumentChanged()
        {
            // Invoke runs the notification synchronously on the captured dispatcher thread, so the
            // caller waits until it finishes.
            _currentDispatcher.Invoke(new Action(() => ApiCheck(_loodsmanApi.OnDocumentChanged(), _loodsmanApi)));
        }

        public void OnDocumentSigned()
        {
            _currentDispatcher.Invoke(new Action(() => ApiCheck(_loodsmanApi.OnDocumentSigned(), _loodsmanApi)));
        }

        /// <summary>
        /// The three overloads differ only in which object supplies the error text: the main API, a
        /// single user, or the full-screen data.
        /// </summary>
        public static void ApiCheck(bool res, ILoodsmanApi loodsmanApi)
        {
            if (!res)
            {
                throw new LoodsmanException(loodsmanApi.GetLastError());
            }
        }

        public static void ApiCheck(bool res, IUserExternal api)
        {
            if (!res)
            {
                throw new LoodsmanException(api.GetLastError());
            }
        }

        public static void ApiCheck(bool res, IFullScreenData fullScreenData)
        {
            if (!res)
            {
                throw new LoodsmanException(fullScreenData.GetLastError());
            }
        }
    }

    class UserCollectionAdapter : IUserCollectionHolder
    {
        private readonly IUserCollectionHolderExternal _external;
        private readonly ILoodsmanApi _loodsmanApi;

        public UserCollectionAdapter(IUserCollectionHolderExternal holderExternal, ILoodsmanApi loodsmanApi)
        {
            _external = holderExternal;
            _loodsmanApi = loodsmanApi;
        }

        public int GetCount()
        {
            // A null holder counts as an empty collection. This case arises only when the API
            // reported success without supplying a holder.
            if (_external == null)
                return 0;
            int count;
            LoodsmanAdapter.ApiCheck(_external.GetCount(out count), _loodsmanApi);
            return count;
        }

        public IUser GetUser(int index)
        {
            IUserExternal userExternal;
            // Errors here are read from the main API rather than from the holder, and the new user
            // adapter receives that same API.
            LoodsmanAdapter.ApiCheck(_external.GetUser(index, out userExternal),  _loodsmanApi);
            return new UserAdapter(userExternal, _loodsmanApi);
        }
    }

    public class UserAdapter : IUser
    {
        private readonly IUserExternal _userExternal;
        private readonly ILoodsmanApi _loodsmanApi;

        public UserAdapter(IUserExternal user, ILoodsmanApi loodsmanApi)
        {
            _userExternal = user;
            _loodsmanApi = loodsmanApi;
        }

        public string GetLogin()
        {
            string value;
            // The user getters read their error text from the user object itself.
            LoodsmanAdapter.ApiCheck(_userExternal.GetLogin(out value), _userExternal);
            return value;
        }

        public string GetFio()
        {
            string fio;
            LoodsmanAdapter.ApiCheck(_userExternal.GetFio(out fio), _userExternal);
            return fio;
        }

        public string GetRole()
        {
            string role;
            LoodsmanAdapter.ApiCheck(_userExternal.GetRole(out role), _userExternal);
            return role;
        }
    }

    public class FullScreenDataAdapter : IFullScreenDataAdapter
    {
        readonly IFullScreenData _fullScreenDataExternal;

        public FullScreenDataAdapter(IFullScreenData fullScreenDataExternal)
        {
            _fullScreenDataExternal = fullScreenDataExternal;
        }

        public int GetFileCount()
        {
            // The file count and start index pass straight through, with no success check.
            return _fullScreenDataExternal.GetFileCount();
        }

        public int GetFileStartIndex()
        {
            return _fullScreenDataExternal.GetFileStartIndex();
        }

        public string GetFile(int index)
        {
            string fileName;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.GetFile(index, out fileName), _fullScreenDataExternal);
            return fileName;
        }

        public FileItem GetFileInfo(int index)
        {
            string title;
            bool isReadOnly;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.GetFileInfo(index, out title, out isReadOnly), _fullScreenDataExternal);
            return new FileItem { Title = title, IsReadOnly = isReadOnly };
        }

        public int GetHistoryCount(int index)
        {
            int count;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.GetHistoryCount(index, out count), _fullScreenDataExternal);
            return count;
        }

        public Welletec.Pilot.LoodsmanViewer.History.HistoryItem GetHistoryInfo(int index, int indexHistory)
        {
            string userName;
            DateTime changeDate;
            string reason;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.GetHistoryInfo(index, indexHistory, out userName, out changeDate, out reason), _fullScreenDataExternal);
            // Index records the position in the source list, so it survives the date sort done by
            // the history view.
            return new Welletec.Pilot.LoodsmanViewer.History.HistoryItem { ChangeDate = changeDate, Reason = reason, Index = indexHistory, UserName = userName};
        }

        public string GetHistoryFile(int index, int indexHistory)
        {
            string fileName;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.GetHistoryFile(index, indexHistory, out fileName), _fullScreenDataExternal);
            return fileName;
        }

        /// <summary>
        /// Returns whether the file was changed, not whether the step succeeded; a failure throws
        /// instead.
        /// </summary>
        public bool StartSaveFile(int index)
        {
            bool wasChanged;
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.StartSaveFile(index, out wasChanged), _fullScreenDataExternal);
            return wasChanged;
        }

        public void FinishSaveFile(int index)
        {
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.FinishSaveFile(index), _fullScreenDataExternal);
        }

        public void CancelSaveFile(int index)
        {
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.CancelSaveFile(index), _fullScreenDataExternal);
        }

        public void OnDocumentSigned(int index)
        {
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.OnDocumentSigned(index), _fullScreenDataExternal);
        }

        public void Refresh()
        {
            LoodsmanAdapter.ApiCheck(_fullScreenDataExternal.Refresh(), _fullScreenDataExternal);
        }
    }
}
