// Stand-in of the Android platform (Mono.Android and AndroidX AppCompat), not the real one: it runs an
// activity on this machine against the app's own resource files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public class Context
    {
        // The app's resource files, copied beside the built app.
        internal static string ResourceFolder(string folder) => Path.Combine(AppContext.BaseDirectory, "Resources", folder);

        // Maps a resource id back to its name through the app's Resource class, as a device's resource table does.
        internal string ResourceName(string type, int id) =>
            ResourceType(type).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name
                ?? throw new FileNotFoundException($"Resource ID #0x{id:x} not found");

        internal Type ResourceType(string type) =>
            GetType().Assembly.GetTypes().First(t => t.Name == type && t.DeclaringType?.Name == "Resource");

        // An element of the app's values files, such as a string or a string-array, by its name.
        internal static XElement Value(string tag, string name) =>
            Directory.GetFiles(ResourceFolder("values"), "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements(tag))
                .FirstOrDefault(e => (string)e.Attribute("name") == name)
                ?? throw new FileNotFoundException($"No {tag} resource named {name}");
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android
{
    public class Resource
    {
        public class Layout
        {
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public string Title { get; private set; }

        // The inflated views that have an id, in layout order.
        public OrderedDictionary<string, View> Views { get; } = new OrderedDictionary<string, View>();

        // The device's part: creates the app's launcher activity, gives it its title and runs its OnCreate.
        public static Activity Launch(Assembly app)
        {
            var type = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            var label = type.GetCustomAttribute<ActivityAttribute>().Label;
            activity.Title = label.StartsWith("@string/") ? Value("string", label.Substring("@string/".Length)).Value : label;
            activity.OnCreate(null);
            return activity;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        // Inflates the layout: a stand-in widget for each element whose tag names one, registered under its id.
        public void SetContentView(int layoutResID)
        {
            var file = Path.Combine(ResourceFolder("layout"), ResourceName("Layout", layoutResID) + ".xml");
            Views.Clear();
            foreach (var element in XDocument.Load(file).Root.DescendantsAndSelf())
            {
                var widget = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName);
                var id = ((string)element.Attribute(android + "id"))?.Replace("@+id/", "");
                if (widget == null || id == null)
                    continue;
                var view = (View)Activator.CreateInstance(widget, this);
                view.Id = (int)ResourceType("Id").GetField(id).GetValue(null);
                if (view is Android.Widget.ToggleButton toggle)
                {
                    toggle.TextOn = (string)element.Attribute(android + "textOn");
                    toggle.TextOff = (string)element.Attribute(android + "textOff");
                    toggle.Checked = false;
                }
                else if (view is Android.Widget.TextView text)
                    text.Text = (string)element.Attribute(android + "text");
                Views.Add(id, view);
            }
        }

        public T FindViewById<T>(int id) where T : View => Views.Values.FirstOrDefault(v => v.Id == id) as T;
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; }
        public bool Enabled { get; set; } = true;
        public ViewStates Visibility { get; set; }
        public event EventHandler Click;

        // A tap: a disabled view takes none.
        public virtual bool PerformClick()
        {
            if (!Enabled)
                return false;
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
