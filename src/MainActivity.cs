/*
 * Hosts the site in a full-screen WebView and bridges its JavaScript to native features. OnCreate
 * initializes the Facebook client, loads the home page with JavaScript enabled, and exposes an
 * object named "CSharp" whose methods share a link through Facebook or open a URI in another app.
 * HybridWebViewClient keeps the site's own links in the WebView and sends other links to the
 * system. OnActivityResult passes results on to the Facebook client.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Net;
using Android.Locations;
using Android.Util;
using Android.Webkit;
using Java.Interop;

namespace Aldevio
{
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@mipmap/icon")]
    public class MainActivity : Activity
    {
        private LocationManager locationManager;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Initialized before the page loads, so the Facebook client is ready when the page
            // calls ShareLink.
            Plugin.FacebookClient.FacebookClientManager.Initialize(this);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.activity_main);

            ActionBar.Hide();

            var webView = FindViewById<WebView>(Resource.Id.webView);
            webView.Settings.JavaScriptEnabled = true;
            // Page scripts call these as CSharp.ShareLink(...) and CSharp.OpenAttachment(...);
            // only methods marked with both Export and JavascriptInterface are reachable.
            webView.AddJavascriptInterface(new MyJSInterface(this), "CSharp");
            webView.SetWebViewClient(new HybridWebViewClient());
            webView.LoadUrl("https://www.aldevio.example/home/");
        }

        //Get Position
        private double[] GetLocation()
        {
            // Returned when no provider has a cached fix or the lookup throws.
            double[] result = { 41.701321, 12.691780 };
            try
            {
                locationManager = (LocationManager)this.GetSystemService(Context.LocationService);

                Criteria crit = new Android.Locations.Criteria { PowerRequirement = Power.Medium };
                // Passing true limits the choice to enabled providers; GetLastKnownLocation reads
                // a cached fix, which may be null, and does not request a new one.
                string provider = locationManager.GetBestProvider(crit, true);
                Android.Locations.Location loc = locationManager.GetLastKnownLocation(provider);
                if (loc != null)
                {
                    result = new double[] { loc.Latitude, loc.Longitude };
                }

            }
            catch (Exception ex)
            {
                result = new double[] { 41.701321, 12.691780 };
            }
            return result;
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);
            // Lets Facebook flows started from this activity receive their results.
            Plugin.FacebookClient.FacebookClientManager.OnActivityResult(requestCode, resultCode, intent);
        }


        private class HybridWebViewClient : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView webView, string url)
            {
                string hybrid = "hybrid:";
                if (!url.StartsWith(hybrid))
                {
                    if (url.StartsWith("https://www.aldevio.example/"))
                    {
                        return false;
                    }
                    webView.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                }
                return true;
            }
        }

        private class MyJSInterface : Java.Lang.Object
        {
            private Context context;
            public MyJSInterface(Context context)
            {
                this.context = context;
            }

            [Export]
            [JavascriptInterface]
            public async void ShareLink(string  data)
            {
                try
                {
                    // Uses an empty quote; a malformed or relative string makes System.Uri throw,
                    // and the empty catch swallows that along with share errors, so the page gets
                    // no result.
                    var content = new Plugin.FacebookClient.FacebookShareLinkContent("", new System.Uri(data));
                    await Plugin.FacebookClient.CrossFacebookClient.Current.ShareAsync(content);
                }
                catch
                {
                }

            }

            [Export]
            [JavascriptInterface]
            public void OpenAttachment(string data)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(data);
                Intent intent = new Intent(Intent.ActionView, uri);
                context.StartActivity(intent);

            }
        }
    }
}
