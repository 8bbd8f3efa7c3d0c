/*
 * Static helpers for WPF user interface code: they pump the dispatcher so pending rendering can
 * happen before a long job, load an image from an assembly resource through a pack URI, and turn
 * objects into XAML text and back. The two XAML methods append the messages of the exceptions they
 * catch to a caller-supplied StringBuilder instead of throwing. The methods share no state.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Markup;

namespace DRAROTEC.Touch.Windows
{
    /// <summary>
    /// Provides helper static functions for Windows UI.
    /// </summary>
    public static class WindowsUtility
    {
        /// <summary>
        /// Possible timer operation actions: stop, start and restart.
        /// </summary>
        public enum TimerOpActions
        {
            Stop,
            Start,
            Restart,
        }

        /// <summary>
        /// Allow UI to update control configuration before eventually 
        /// a long-lasting job is running.
        /// </summary>
        public static void AllowUIToUpdate()
        {
            // The nested frame keeps the current thread processing dispatcher work until the
            // callback below sets Continue to false.
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperationCallback callback = parameter =>
            {
                frame.Continue = false;
                return null;
            };
            // Because the callback is queued at Render priority, work already queued at that
            // priority or higher, such as pending rendering, runs before it.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, callback, null);
            Dispatcher.PushFrame(frame);
        }

        public static ImageSource GetImageSourceFromResource(string psAssemblyName, string psResourceName)
        {
            return BitmapFrame.Create(new Uri($"pack://application:,,,/{psAssemblyName};component/{psResourceName}", UriKind.RelativeOrAbsolute));
        }

        public static string SerializeToXAML(Object toSerialize, StringBuilder sbResMsg)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                xws.NewLineOnAttributes = true;
                // Fragment conformance lets the writer accept output that is not a single complete
                // XML document.
                xws.ConformanceLevel = ConformanceLevel.Fragment;

                var xwr = XmlWriter.Create(sb, xws);

                XamlDesignerSerializationManager xamlSrrMgr = new XamlDesignerSerializationManager(xwr);
                xamlSrrMgr.XamlWriterMode = XamlWriterMode.Expression;
                XamlWriter.Save(toSerialize, xamlSrrMgr);
            }
            catch (ArgumentNullException aNullEx)
            {
                sbResMsg.Append(aNullEx.Message);
            }
            catch (System.Security.SecurityException secEx)
            {
                sbResMsg.Append(secEx.Message);
            }
                       
            // After a caught exception, this returns only what was written before the failure,
            // possibly an empty string.
            return sb.ToString();
        }

        public static object DeserializeFromXAML(string xamlText, StringBuilder sbResMsg)
        {
            Object toDeserialize = null;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xamlText);
                toDeserialize = XamlReader.Load(new XmlNodeReader(doc));
            }
            catch (XmlException xmlex)
            {
                sbResMsg.Append(xmlex.Message);
            }
            catch (XamlParseException xamlex)
            {
                sbResMsg.Append(xamlex.Message);
            }
            // This is null when parsing failed with one of the two caught exceptions; any other
            // exception propagates to the caller.
            return toDeserialize;
        }

    }
}
