/*
 * Fakes for the host interfaces that the adapters and models call. Each fake answers from public
 * fields the test sets, and the save-session and signing calls append a name to Calls so tests can
 * assert call order. The Fails flags make user and fullscreen methods return false while still
 * filling their out values. The GetLastError texts differ between fakes, so a test can tell which
 * object an error message came from.
 */
using System;
using System.Collections.Generic;
using Visualizer;

namespace Visualizer.Tests
{
    /// <summary>The host's API: records each call in order and answers as it is set.</summary>
    class FakeLoodsmanApi : ILoodsmanApi
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// GetLastError returns whatever this field holds, and CancelSaveFile overwrites it. Code
        /// that read the error only after cancelling would therefore see "cancel overwrote the
        /// error" instead of "host error".
        /// </summary>
        public string LastError = "host error";
        public bool StartResult = true;
        public bool FinishResult = true;
        /// <summary>
        /// Stays null unless a test sets it, yet GetUsersForSignatureDefinitions still returns
        /// true; NoUserHolderMeansNoUsers relies on that null holder.
        /// </summary>
        public IUserCollectionHolderExternal Users;
        /// <summary>
        /// Runs inside FinishSaveFile before it returns, so a test can inspect state such as file
        /// contents at the moment the session finishes. By default it does nothing.
        /// </summary>
        public Action OnFinish = () => { };

        public string GetLastError() { Calls.Add("GetLastError"); return LastError; }
        public bool OnDocumentChanged() { Calls.Add("Changed"); return true; }
        public bool OnDocumentSigned() { Calls.Add("Signed"); return true; }
        /// <summary>
        /// Always reports handle 42 and success, and is not recorded in Calls.
        /// </summary>
        public bool GetWindowHandle(out int windowHandler) { windowHandler = 42; return true; }
        public IFullScreenData GetFullScreenData() { return null; }

        public bool GetUsersForSignatureDefinitions(out IUserCollectionHolderExternal userCollectionHolder)
        {
            userCollectionHolder = Users;
            return true;
        }

        public bool StartSaveFile(out bool wasChanged)
        {
            Calls.Add("Start");
            // Always reports that nothing was changed; only the return value is configurable.
            wasChanged = false;
            return StartResult;
        }

        public bool FinishSaveFile() { Calls.Add("Finish"); OnFinish(); return FinishResult; }

        public bool CancelSaveFile()
        {
            Calls.Add("Cancel");
            LastError = "cancel overwrote the error";
            return true;
        }
    }

    class FakeUser : IUserExternal
    {
        public string Login = "ivanov";
        /// <summary>
        /// When set, the three getters return false but still fill their out value, so only the
        /// return value signals the failure.
        /// </summary>
        public bool Fails;

        public string GetLastError() { return "user error"; }
        public bool GetLogin(out string login) { login = Login; return !Fails; }
        public bool GetFio(out string fio) { fio = "Иванов И. И."; return !Fails; }
        public bool GetRole(out string role) { role = "Инженер"; return !Fails; }
    }

    class FakeUserCollection : IUserCollectionHolderExternal
    {
        public readonly List<IUserExternal> Users = new List<IUserExternal>();

        public bool GetCount(out int count) { count = Users.Count; return true; }
        /// <summary>
        /// Indexes the list directly, so an index outside Users throws ArgumentOutOfRangeException
        /// instead of returning false.
        /// </summary>
        public bool GetUser(int index, out IUserExternal user) { user = Users[index]; return true; }
    }

    /// <summary>The host's fullscreen data: files, each with its versions.</summary>
    class FakeFullScreenData : IFullScreenData
    {
        public class Version
        {
            public string User;
            public DateTime Date;
            public string Reason;
            public string File;
        }

        /// <summary>
        /// Files, ReadOnly and Versions are parallel lists keyed by file index. A test must add an
        /// entry to each of them for every file, because GetFileInfo and the history methods index
        /// them without checks.
        /// </summary>
        public readonly List<string> Files = new List<string>();
        public readonly List<bool> ReadOnly = new List<bool>();
        public readonly List<List<Version>> Versions = new List<List<Version>>();
        public readonly List<string> Calls = new List<string>();
        public bool Fails;

        public string GetLastError() { return "fullscreen error"; }
        public int GetFileCount() { return Files.Count; }
        /// <summary>
        /// Always reports file 0 as the starting file, whatever Files holds.
        /// </summary>
        public int GetFileStartIndex() { return 0; }
        public bool GetFile(int index, out string fileName) { fileName = Files[index]; return !Fails; }

        public bool GetFileInfo(int index, out string title, out bool readOnly)
        {
            title = "Документ " + index;
            readOnly = ReadOnly[index];
            return !Fails;
        }

        public bool GetHistoryCount(int index, out int count) { count = Versions[index].Count; return !Fails; }

        public bool GetHistoryInfo(int index, int indexHistory, out string userName, out DateTime date, out string reason)
        {
            var version = Versions[index][indexHistory];
            userName = version.User;
            date = version.Date;
            reason = version.Reason;
            return !Fails;
        }

        public bool GetHistoryFile(int index, int indexHistory, out string fileName)
        {
            fileName = Versions[index][indexHistory].File;
            return !Fails;
        }

        /// <summary>
        /// The save-session and signing calls record their file index and return !Fails. Refresh
        /// and the read methods are not recorded.
        /// </summary>
        public bool StartSaveFile(int index, out bool wasChanged) { Calls.Add("Start " + index); wasChanged = false; return !Fails; }
        public bool FinishSaveFile(int index) { Calls.Add("Finish " + index); return !Fails; }
        public bool CancelSaveFile(int index) { Calls.Add("Cancel " + index); return !Fails; }
        public bool Refresh() { return !Fails; }
        public bool OnDocumentSigned(int index) { Calls.Add("Signed " + index); return !Fails; }
    }
}
