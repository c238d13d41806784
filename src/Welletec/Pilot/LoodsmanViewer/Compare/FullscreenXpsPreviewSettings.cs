/*
 * Per-user setting that remembers which preview tab is selected, stored under the key
 * "FullscreenXpsPreviewSettings".
 */
using System.Collections.Generic;
using Welletec.Pilot.VisualElements.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Compare
{
    class FullscreenXpsPreviewSettings : ISupportSettingsSerialization
    {
        [SerializableSetting(StoreKind.User)]
        public int SelectedTabIndex { get; set; }

        public string UniqueName
        {
            get { return "FullscreenXpsPreviewSettings"; }
        }

        /// <summary>
        /// Adds no defaults, so SelectedTabIndex starts at 0 until a stored value is restored.
        /// </summary>
        public void FillDefaultValues(Dictionary<string, object> defaultValuesByName)
        { }
    }
}
