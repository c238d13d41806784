/*
 * Pins how LoodsmanAdapter and FullScreenDataAdapter turn the host's bool results into exceptions,
 * and in what order they call the host. Each test sets one fake to fail, then checks the exception
 * type, its message and, for save sessions, the calls the fake recorded.
 */
using System;
using System.Collections.Generic;
using Visualizer.Tools;
using Xunit;

namespace Visualizer.Tests
{
    public class LoodsmanAdapterTests
    {
        [Fact]
        public void SaveSessionOpensAndFinishes()
        {
            var api = new FakeLoodsmanApi();
            var loodsman = new LoodsmanAdapter(api);

            loodsman.StartSaveFile();
            loodsman.FinishSaveFile();

            // On success the expected sequence is exactly Start then Finish, with no error read
            // and no cancel.
            Assert.Equal(new[] { "Start", "Finish" }, api.Calls);
        }

        [Fact]
        public void FailedStartReadsTheHostErrorBeforeCancelling()
        {
            var api = new FakeLoodsmanApi { StartResult = false };

            // The message must be "host error", which is LastError before CancelSaveFile
            // overwrites it. So the adapter is expected to read the error first and cancel second,
            // as the recorded sequence below also shows.
            var error = Assert.Throws<ApplicationException>(() => new LoodsmanAdapter(api).StartSaveFile());

            Assert.Equal("host error", error.Message);
            Assert.Equal(new[] { "Start", "GetLastError", "Cancel" }, api.Calls);
        }

        [Fact]
        public void FailedFinishReadsTheHostErrorBeforeCancelling()
        {
            var api = new FakeLoodsmanApi { FinishResult = false };

            // Same rule for a failed finish: the error is read, then the session is cancelled, and
            // an ApplicationException carries the host's text.
            var error = Assert.Throws<ApplicationException>(() => new LoodsmanAdapter(api).FinishSaveFile());

            Assert.Equal("host error", error.Message);
            Assert.Equal(new[] { "Finish", "GetLastError", "Cancel" }, api.Calls);
        }

        [Fact]
        public void NoUserHolderMeansNoUsers()
        {
            // The fake hands back a null holder with success, and the adapter is expected to
            // report zero users rather than throw.
            var users = new LoodsmanAdapter(new FakeLoodsmanApi()).GetUsersForSignatureDefinitions();

            Assert.Equal(0, users.GetCount());
        }

        [Fact]
        public void UserErrorsComeFromTheUser()
        {
            var holder = new FakeUserCollection();
            holder.Users.Add(new FakeUser { Fails = true });
            var users = new LoodsmanAdapter(new FakeLoodsmanApi { Users = holder }).GetUsersForSignatureDefinitions();

            // The message comes from the failing user's own GetLastError, not from the API's, and
            // the exception type is LoodsmanException rather than ApplicationException.
            var error = Assert.Throws<LoodsmanException>(() => users.GetUser(0).GetLogin());

            Assert.Equal("user error", error.Message);
        }

        [Fact]
        public void FullScreenDataFailureBecomesLoodsmanException()
        {
            var data = new FakeFullScreenData { Fails = true };
            data.Files.Add("a.xps");

            // With Fails set, GetFile returns false, and the adapter is expected to raise
            // LoodsmanException with the fullscreen data's error text.
            var error = Assert.Throws<LoodsmanException>(() => new FullScreenDataAdapter(data).GetFile(0));

            Assert.Equal("fullscreen error", error.Message);
        }
    }
}
