/*
 * A WPF dependency object that describes one document entry: path, thumbnail, name and read-only
 * flag. It also carries an index fixed at construction.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Welletec.Pilot.LoodsmanViewer
{
    public class DocumentItem : DependencyObject
    {
        /// <summary>
        /// Defaults to null until a path is set.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(DocumentItem), new UIPropertyMetadata(null));
 
        /// <summary>
        /// Defaults to null, so nothing is shown until a bitmap is assigned.
        /// </summary>
        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register("Thumbnail", typeof(BitmapSource), typeof(DocumentItem), new UIPropertyMetadata(null));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(DocumentItem), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Documents count as read-only until this is explicitly set to false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(DocumentItem), new UIPropertyMetadata(true));
        
        /// <summary>
        /// Set only by the constructor, so it keeps identifying the same document for the item's
        /// whole life.
        /// </summary>
        public int Index { get; private set; }

        public DocumentItem(int index)
        {
            Index = index;
        }

        /// <summary>
        /// Wrapper over PathProperty. Like the other wrappers, it goes through GetValue and
        /// SetValue, so bindings and change notification work.
        /// </summary>
        public string Path
        {
            get
            {
                return (string)GetValue(PathProperty);
            }
            set
            {
                SetValue(PathProperty, value);
            }
        }

        public BitmapSource Thumbnail
        {
            get
            {
                return (BitmapSource)GetValue(ThumbnailProperty);
            }
            set
            {
                SetValue(ThumbnailProperty, value);
            }
        }

        public string Name
        {
            get
            {
                return (string)GetValue(NameProperty);
            }
            set
            {
                SetValue(NameProperty, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }
    }
}
