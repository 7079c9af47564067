// Stand-in for the Android device and Plugin.FacebookClient: prints what reaches the device.
using System.Reflection;
using System.Text.RegularExpressions;

namespace Java.Lang { public class Object { } }
namespace Java.Interop { public class ExportAttribute : Attribute { } }
namespace Android.Runtime { public class GeneratedEnumAttribute : Attribute { } }
namespace Android.OS { public class Bundle { } }
namespace Android.Views { public class View { public Content.Context Context; } }
namespace Android.Util { }
namespace Android.Widget { }

namespace Android.Net { public record Uri(string Text) { public static Uri Parse(string text) => new(text); } }

namespace Android.Content
{
    public record Intent(string Action, Net.Uri Data) { public const string ActionView = "android.intent.action.VIEW"; }

    public class Context
    {
        public const string LocationService = "location";
        /// <summary>
        /// Any service name gives a new LocationManager in this stub, unlike Android, which returns
        /// the service registered for that name, or null for an unknown name.
        /// </summary>
        public object GetSystemService(string name) => new Locations.LocationManager();
        public void StartActivity(Intent intent) => Console.WriteLine($"StartActivity {intent.Action} {intent.Data.Text}");
    }
}

namespace Android.Locations
{
    public enum Power { Medium }
    public class Criteria { public Power PowerRequirement; }
    public record Location(double Latitude, double Longitude);

    /// <summary>
    /// Both methods always return null in this stub, whereas Android gives the best matching
    /// provider name and the last cached fix when one exists.
    /// </summary>
    public class LocationManager { public string GetBestProvider(Criteria criteria, bool enabledOnly) => null; public Location GetLastKnownLocation(string provider) => null; }
}

namespace Android.Webkit
{
    public class JavascriptInterfaceAttribute : Attribute { }
    public class WebSettings { public bool JavaScriptEnabled; }
    public class WebViewClient { public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false; }

    public class WebView : Views.View
    {
        private readonly Dictionary<string, object> interfaces = new();
        private WebViewClient client;
        public WebSettings Settings { get; } = new();
        public void AddJavascriptInterface(Java.Lang.Object obj, string name) => interfaces[name] = obj;
        public void SetWebViewClient(WebViewClient client) => this.client = client;
        public void LoadUrl(string url) => Console.WriteLine("LoadUrl " + url);

        public void Play(string line)
        {
            var call = Regex.Match(line, @"^(\w+)\.(\w+)\('(.*)'\)$");
            if (!call.Success && !client.ShouldOverrideUrlLoading(this, line))
            {
                LoadUrl(line);
            }
            var target = call.Success && Settings.JavaScriptEnabled ? interfaces.GetValueOrDefault(call.Groups[1].Value) : null;
            var method = target?.GetType().GetMethod(call.Groups[2].Value);
            if (method?.IsDefined(typeof(JavascriptInterfaceAttribute)) == true)
            {
                method.Invoke(target, new[] { call.Groups[3].Value });
            }
        }
    }
}

namespace Android.App
{
    public enum Result { }
    public class ActionBar { public void Hide() { } }
    public class ActivityAttribute : Attribute { public string Label, Icon; public bool MainLauncher; }

    public class Activity : Content.Context
    {
        private readonly Dictionary<int, Views.View> views = new();
        public ActionBar ActionBar { get; } = new();
        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data) { }
        public void SetContentView(int layoutResID) { }

        /// <summary>
        /// An id with no view behind it makes and stores a new view of type T in this stub, unlike
        /// Android, which returns null.
        /// </summary>
        public T FindViewById<T>(int id) where T : Views.View, new() => (T)(views.TryGetValue(id, out var view) ? view : views[id] = new T { Context = this });

        public static void Main()
        {
            var activity = (Activity)Activator.CreateInstance(typeof(Activity).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            activity.OnCreate(null);
            var webView = activity.views.Values.OfType<Webkit.WebView>().First();
            for (string line; (line = Console.ReadLine()) != null;)
            {
                webView.Play(line);
            }
        }
    }
}

namespace Plugin.FacebookClient
{
    public static class FacebookClientManager
    {
        public static void Initialize(Android.App.Activity activity) { }
        public static void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent intent) { }
    }

    public record FacebookShareLinkContent(string Quote, System.Uri Link);

    public class CrossFacebookClient
    {
        public static CrossFacebookClient Current { get; } = new();
        public Task<bool> ShareAsync(FacebookShareLinkContent content) { Console.WriteLine("Facebook share " + content.Link); return Task.FromResult(true); }
    }
}
