// Stand-in for the maker's UI toolkit (Welletec.Pilot.VisualElements): only the members this
// project uses. Themes, icons and dialogs are display and carry nothing here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Welletec.Pilot.VisualElements.Tools
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyOfPropertyChange<T>(Expression<Func<T>> property)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }
    }

    public enum StoreKind
    {
        User
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SerializableSettingAttribute : Attribute
    {
        public SerializableSettingAttribute(StoreKind storeKind)
        {
        }
    }

    public interface ISupportSettingsSerialization
    {
        string UniqueName { get; }
        void FillDefaultValues(Dictionary<string, object> defaultValuesByName);
    }

    public class SettingsStoreFactory
    {
        public SettingsStoreFactory(string storePath)
        {
        }
    }

    /// <summary>
    /// Saves and restores settings. The stand-in renderer asks for neither, so nothing is stored.
    /// </summary>
    public class SettingsSerializer
    {
        public SettingsSerializer(SettingsStoreFactory storeFactory, List<Type> knownTypes, string applicationName)
        {
        }

        public static SettingsSerializer Current { get; internal set; }

        public void Save(ISupportSettingsSerialization settings)
        {
        }

        public void Restore(ISupportSettingsSerialization settings)
        {
        }
    }

    public static class LayoutSerializer
    {
        public static void SetApplicationSettingsSerializer(SettingsSerializer serializer)
        {
            SettingsSerializer.Current = serializer;
        }
    }
}

namespace Welletec.Pilot.VisualElements.Themes
{
    public static class ColorScheme
    {
        public static void Initialize(Color accentColor)
        {
        }
    }

    /// <summary>The toolbar's icons; the stand-in has no images.</summary>
    public class Icons
    {
        public static readonly Icons Instance = new Icons();

        public ImageSource FullScreenIcon { get { return null; } }
        public ImageSource FullScreenExitIcon { get { return null; } }
        public ImageSource DownArrowIcon { get { return null; } }
        public ImageSource LeftArrow { get { return null; } }
        public ImageSource RightArrow { get { return null; } }
        public ImageSource CompareMode { get { return null; } }
        public ImageSource CompareModeAuto { get { return null; } }
        public ImageSource CompareBrowse { get { return null; } }
    }
}

namespace Welletec.Pilot.VisualElements.Controls
{
    public class ToolbarButton : Button
    {
    }

    public class ToolbarToggleButton : ToggleButton
    {
    }
}

namespace Welletec.Pilot.VisualElements.Controls.Windows
{
    public interface ITitleProvider
    {
        string Title { get; }
    }
}

namespace Welletec.Pilot.VisualElements.Dialogs
{
    public class ExceptionDialog : Window
    {
    }

    public class ExceptionDialogViewModelBuilder
    {
        public ExceptionDialogViewModelBuilder(System.Reflection.Assembly assembly)
        {
        }

        /// <summary>The dialog's model: the exception it tells of.</summary>
        public object Exception(Exception exception, string details)
        {
            return exception;
        }
    }
}
