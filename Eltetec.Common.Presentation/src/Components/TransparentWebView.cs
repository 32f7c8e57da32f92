/*
 * Renders an HTML fragment in a Xamarin.Forms WebView by wrapping it in a generated page. A change
 * to HTML, CSSFile or Script calls Load, which rebuilds the full page through BuildHtml and
 * assigns it as a new HtmlWebViewSource. BuildHtml reads an embedded CSS resource, fills its
 * $-placeholders from the application resources, adds platform-specific font and size settings,
 * and appends a getHeight script. Separately, string callbacks can be registered and then fired
 * together through InvokeAction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Eltetec.Common.Helpers;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    ///     webview shown with transparent background
    /// </summary>
    public class TransparentWebView : WebView
    {
        /// <summary>
        /// Holds the callbacks that InvokeAction runs, in the order they were registered. Adding
        /// the same delegate twice makes it run twice until CleanupActions empties the list.
        /// </summary>
        private List<Action<string>> _actions = new List<Action<string>>();


        public bool ScrollEnabled { get; set; } = true;


        public static readonly BindableProperty AutoSizeProperty = BindableProperty.Create(nameof(AutoSize),
                                                                                           typeof(bool),
                                                                                           typeof(TransparentWebView),
                                                                                           true,
                                                                                           BindingMode.TwoWay);

        /// <summary>
        /// Each of these three content properties has its own change handler that reloads the page,
        /// so setting HTML, CSSFile and Script one after another builds and loads the page three
        /// times.
        /// </summary>
        public static readonly BindableProperty HTMLProperty = BindableProperty.Create(nameof(HTML),
                                                                                       typeof(string),
                                                                                       typeof(TransparentWebView),
                                                                                       defaultBindingMode: BindingMode.TwoWay,
                                                                                       propertyChanged: HandleHTMLChangedDelegate);

        public static readonly BindableProperty CSSFileProperty = BindableProperty.Create(nameof(CSSFile),
                                                                                          typeof(string),
                                                                                          typeof(TransparentWebView),
                                                                                          defaultBindingMode: BindingMode.TwoWay,
                                                                                          propertyChanged: CSSFileChangedDelegate);

        public static readonly BindableProperty ScriptProperty = BindableProperty.Create(nameof(Script),
                                                                                         typeof(string),
                                                                                         typeof(TransparentWebView),
                                                                                         defaultBindingMode: BindingMode.TwoWay,
                                                                                         propertyChanged: ScriptChangedDelegate);


        public void RegisterAction(Action<string> callback)
        {
            _actions.Add(callback);
        }

        public void CleanupActions()
        {
            _actions.Clear();
        }

        public void InvokeAction(string data)
        {
            // List.ForEach runs every callback synchronously with the same data, and an exception
            // from one stops the rest from running.
            _actions.ForEach(action => action.Invoke(data));
        }

        public string HTML
        {
            get => (string)GetValue(HTMLProperty);
            set => SetValue(HTMLProperty, value);
        }

        public bool AutoSize
        {
            get => (bool)GetValue(AutoSizeProperty);
            set => SetValue(AutoSizeProperty, value);
        }

        public string CSSFile
        {
            get => (string)GetValue(CSSFileProperty);
            set => SetValue(CSSFileProperty, value);
        }

        public string Script
        {
            get => (string)GetValue(ScriptProperty);
            set => SetValue(ScriptProperty, value);
        }

        // Builds a HTML-file for a HTML-content string
        private string BuildHtml(string content)
        {
            // Null content yields an empty string, so Load shows a blank page instead of the
            // wrapper.
            if (content == null)
                return "";

            // 16 is kept for platforms other than Android and iOS, and the value goes into the
            // html font-size rule with no unit.
            var fontSize = "16";
            var resourcePath = "";

            if (Device.RuntimePlatform == Device.Android)
            {
                fontSize = Device.Idiom == TargetIdiom.Tablet ? "14" : "14";
                // Android loads the bundled font files from the app assets through this prefix,
                // while on other platforms the font URLs stay relative to the page.
                resourcePath = "file:///android_asset/";
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                fontSize = Device.Idiom == TargetIdiom.Tablet ? "18" : "16";
                resourcePath = "";
            }

            var cssFile = "";
            var cssFileResourceName = "CSS/" + CSSFile;

            // Load desired css-file if it exist
            if (CSSFile != null && CSSFile.Length > 0 && ResourceHandler.ResourceFileExists(cssFileResourceName))
            {
                cssFile = ResourceHandler.GetResourceStringContent(cssFileResourceName);
                // Each "$key" in the CSS is replaced by the app resource of that key if it is a
                // Color (as hex) or a double (with a decimal point, whatever the device's
                // language); other resource types are left untouched. Example: "$Primary" with
                // Color(1, 0, 0) becomes "#FF0000". Longer keys go first, so "$PrimaryDark" is not
                // taken for "$Primary" followed by "Dark".
                foreach (var key in Application.Current.Resources.Keys.OrderByDescending(k => k.Length))
                    if (Application.Current.Resources[key] is Color)
                        cssFile = cssFile.Replace("$" + key, ColorToHex((Color)Application.Current.Resources[key]));
                    else if (Application.Current.Resources[key] is double)
                        cssFile = cssFile.Replace("$" + key, ((double)Application.Current.Resources[key]).ToString(CultureInfo.InvariantCulture));
            }

            // Script used to fetch the height of the content
            var bodyorwrapper = Device.RuntimePlatform == Device.iOS ? "getElementById(\"wrapper\")" : "body";
            // Defines getHeight for code that evaluates JavaScript in the page. On iOS it measures
            // the wrapper div, elsewhere the body, and it returns offsetHeight as a string.
            var script = "<script type=\"text/javascript\">function getHeight() " +
                         " {return document." + bodyorwrapper + ".offsetHeight.toString(); }; </script>";

            // Any idiom other than Phone, including desktop, gets the class "tablet" on body, so
            // the CSS can style by device type.
            var platformDevice = Device.Idiom == TargetIdiom.Phone ? "phone" : "tablet";

            // Trace: for "<html><body>Hi</body></html>", ns is 6 and "</body>" is at 14, so ne is
            // 8 and Substring(6, 8) gives "<body>Hi". If "<body>" is missing, ns is -1, and if
            // "</body>" is missing, ne is negative; in either case the whole content is used.
            int ns = content.LastIndexOf("<body>", StringComparison.InvariantCultureIgnoreCase);
            int ne = content.IndexOf("</body>", StringComparison.InvariantCultureIgnoreCase) - ns;
            string subContent = ns != -1 && ne >= 0 ? content.Substring(ns, ne) : content;

            var meta = "<meta name=\"viewport\" content=\"initial-scale=1.0\" />";
            // The theme CSS comes first, then the font rules. The Script text sits inside the
            // wrapper after the content, so it runs once that content is in the document, and
            // getHeight follows the closing body tag.
            var html = "<html><head>" + meta + "<style>" + cssFile + "</style>" +
                       "<style>" +
                       "@font-face { font-family: 'OpenSans-Regular'; src: url(\"" + resourcePath + "OpenSans-Regular.ttf" + "\"); }" +
                       "@font-face { font-family: 'OpenSans-Bold'; src: url(\"" + resourcePath + "OpenSans-Bold.ttf" + "\"); }" +
                       "html { font-family: 'OpenSans-Regular'; font-size: " + fontSize + "; }" +
                       "</style>" +
                       "</head><body class=\"" + platformDevice + "\">" +

                       "<div id=\"wrapper\" style=\"width:100%;\">" + subContent +

                       "<script>" + Script + "</script>" +

                       "</div>" +

                       "</body>" + script + "</html>";
            return html;
        }

        // (re)loads the content
        void Load()
        {
            // Assigning a new source reloads the whole page each time, and this is the only place
            // the built HTML reaches the view.
            Source = new HtmlWebViewSource { Html = BuildHtml(HTML) };
        }

        public static string ColorToHex(Color color)
        {
            // Channels are 0–1 doubles scaled to 0–255 and truncated, and alpha is dropped: R 0.5
            // gives 127.5, then 127, written "7F".
            return "#" + ((int)(color.R * 255)).ToString("X2")
                   + ((int)(color.G * 255)).ToString("X2")
                   + ((int)(color.B * 255)).ToString("X2");
        }


        /// <summary>
        /// HTML, CSSFile and Script changes all end the same way: the view rebuilds from its
        /// current property values, so oldValue and newValue are not needed.
        /// </summary>
        private static void HandleHTMLChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TransparentWebView;
            view.Load();
        }

        private static void CSSFileChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TransparentWebView;
            view.Load();
        }

        private static void ScriptChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TransparentWebView;
            view.Load();
        }
    }
}
