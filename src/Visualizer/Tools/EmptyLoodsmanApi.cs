/*
 * Stands in when no external API is given. Both notifications report success, while every query
 * and save step reports failure and GetFullScreenData returns null. GetLastError always supplies
 * one fixed message, so any failure checked through LoodsmanAdapter.ApiCheck surfaces as an
 * exception carrying that text.
 */
namespace Visualizer.Tools
{
    public class EmptyLoodsmanApi : ILoodsmanApi
    {
        public string GetLastError()
        {
            return "ILoodsmanApi interface is not implemented.";
        }

        public bool OnDocumentChanged()
        {
            return true;
        }

        public bool OnDocumentSigned()
        {
            return true;
        }

        public bool GetUsersForSignatureDefinitions(out IUserCollectionHolderExternal userCollectionHolder)
        {
            // Reporting failure here makes LoodsmanAdapter throw before it wraps the null holder.
            userCollectionHolder = null;
            return false;
        }

        public bool GetWindowHandle(out int windowHandler)
        {
            windowHandler = 0;
            return false;
        }

        public IFullScreenData GetFullScreenData()
        {
            return null;
        }

        public bool StartSaveFile(out bool WasChanged)
        {
            WasChanged = false;
            return false;
        }

        public bool FinishSaveFile()
        {
            return false;
        }

        public bool CancelSaveFile()
        {
            return false;
        }
    }

}
