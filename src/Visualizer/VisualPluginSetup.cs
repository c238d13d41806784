using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
using Visualizer.ExceptionDialog;

namespace Visualizer
{
    /// <summary>
    /// What a visual plug-in sets up before its XAML loads: the colour scheme, the settings
    /// serializer and the dialog for its dispatcher's exceptions.
    /// </summary>
    internal static class VisualPluginSetup
    {
        /// <summary>
        /// Marks the dispatcher's exceptions as handled and shows them in the dialog returned, so
        /// one failure does not end the host process.
        /// </summary>
        public static IDialogService Initialize(Dispatcher dispatcher)
        {
            var color = System.Windows.Media.Color.FromArgb(255, 0x53, 0xB8, 0x72);
            ColorScheme.Initialize(color);

            LayoutSerializer.SetApplicationSettingsSerializer(new SettingsSerializer(new SettingsStoreFactory(null), new List<Type>(), "ExternalViewer"));

            var dialogService = new DialogService();
            dispatcher.UnhandledException += (sender, e) =>
            {
                e.Handled = true;
                dialogService.ShowException(e.Exception);
            };
            return dialogService;
        }
    }
}
