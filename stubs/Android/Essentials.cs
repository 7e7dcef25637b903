// Stand-in of Xamarin.Essentials' platform part, not the real one: Preferences keep their values in a
// file beside the running app, so a later launch reads what an earlier one saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        // The stand-in asks for no permission, so no request waits for this result.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public static class Preferences
    {
        static string FilePath => Path.Combine(AppContext.BaseDirectory, "preferences.txt");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Store(string key, object value)
        {
            var values = Load();
            values[key] = value.ToString();
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int Get(string key, int defaultValue) => Load().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static bool Get(string key, bool defaultValue) => Load().TryGetValue(key, out var v) ? bool.Parse(v) : defaultValue;
        public static void Set(string key, int value) => Store(key, value);
        public static void Set(string key, bool value) => Store(key, value);
        public static void Clear() => File.Delete(FilePath);
    }
}
