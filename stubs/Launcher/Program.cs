// Stand-in of the device, not a real one: it starts the app's launcher activity, prints its screen as
// text, and passes on the taps and spinner picks read from standard input, one a line.
using System;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;

var activity = Activity.Launch(Assembly.Load("Dune2019AdvancedCombatAndroid"));
Console.WriteLine(activity.Title);
Show();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    var refusal = Act(words);
    if (refusal != null)
        Console.WriteLine("refused: " + refusal);
    else
        Show();
}

// Unlike a device, which silently drops a tap on a hidden or disabled view, this stub refuses it
// with a reason and does not print the screen again.
string Act(string[] words)
{
    if (!activity.Views.TryGetValue(words[0], out var view))
        return $"no view {words[0]} on this screen";
    if (view.Visibility != ViewStates.Visible)
        return $"{words[0]} is hidden";
    if (!view.Enabled)
        return $"{words[0]} is disabled";
    if (words.Length == 1)
    {
        view.PerformClick();
        return null;
    }
    if (view is not Spinner spinner)
        return $"{words[0]} is not a spinner";
    if (!int.TryParse(words[1], out var item) || item < 0 || item >= spinner.Count)
        return $"{words[0]} has no item {words[1]}";
    spinner.SetSelection(item);
    return null;
}

void Show()
{
    foreach (var (id, view) in activity.Views)
    {
        if (view.Visibility != ViewStates.Visible)
            continue;
        var state = view switch
        {
            ToggleButton toggle => toggle.Checked ? "on" : "off",
            TextView text => text.Text,
            Spinner spinner => spinner.SelectedItem,
            ImageView image => image.Drawable,
            _ => "",
        };
        Console.WriteLine($"{id}: {state}{(view.Enabled ? "" : " (disabled)")}");
    }
    Console.WriteLine();
}
