/*
 * Adapts a plugin instance that implements IViewerControl to the bool-returning
 * IExternalViewerApi. Each public method except GetLastError forwards one call to the
 * PluginInstance property. It catches any exception, stores the message in _lastError and returns
 * false, with out values set to 0 or null; otherwise it returns true. On false, the caller reads
 * the message through GetLastError.
 */
using Proxy.Net;
using Proxy.Net.WPF.Internal;
using Visualizer.Tools;
using System;
using Welletec.Pilot.XpsRender.External;
using Proxy.Net.CrossPlatform;


namespace Visualizer
{
    public class ExternalViewerWrapper : VisualPluginWrapper, IExternalViewerApi
    {
        /// <summary>
        /// Returns the message of the latest failure. A later successful call does not reset it, so
        /// the message describes only the call that last returned false.
        /// </summary>
        public string GetLastError()
        {
            return _lastError;
        }

        public bool Initialize(ILoodsmanApi handler, IUserExternal user)
        {
            try
            {
                // No full-screen data adapter holder is passed, and the preview type is always
                // NormalPreview.
                PluginInstance.Initialize(handler, user, null, LoodsmanPreviewType.NormalPreview);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool LoadFile(string fileName, bool readOnly)
        {
            try
            {
                PluginInstance.LoadFile(fileName, readOnly);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool Clear()
        {
            try
            {
                PluginInstance.Clear();
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        public bool GetSignatureCount(out int res)
        {
            try
            {
                res = PluginInstance.GetSignatureCount();
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                res = 0;
                return false;
            }
        }

        public bool GetSignature(int index, out ISignature res)
        {
            try
            {
                res = PluginInstance.GetSignature(index);
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                res = null;
                return false;
            }
            
        }

        /// <summary>
        /// The as cast yields null when the base instance is not an IViewerControl; each forwarding
        /// call then throws, and its catch reports false.
        /// </summary>
        private new IViewerControl PluginInstance
        {
            get { return base.PluginInstance as IViewerControl; }
        }

        private string _lastError = string.Empty;
    }
}
