using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Dune2019AdvancedCombatAndroid;
using Xamarin.Essentials;
using Xunit;

// Drives MainActivity as the launcher starts it, through its views as a person's taps would.
public class MainActivityTests
{
    Activity app;

    /// <summary>
    /// xUnit builds a new instance for each test, and preferences live in a file that outlasts a
    /// run, so clearing before the launch keeps one test's saved faction and counts from reaching
    /// the next.
    /// </summary>
    public MainActivityTests()
    {
        Preferences.Clear();
        app = Launch();
    }

    static Activity Launch() => Activity.Launch(typeof(MainActivity).Assembly);
    /// <summary>
    /// The cast throws if the view has another type, and the lookup throws if the layout has no
    /// view with that id.
    /// </summary>
    T V<T>(string id) where T : View => (T)app.Views[id];
    string Text(string id) => V<TextView>(id).Text;
    bool Shown(string id) => app.Views[id].Visibility == ViewStates.Visible;
    void Pick(string id, int item) => V<Spinner>(id).SetSelection(item);

    /// <summary>
    /// A disabled view ignores the tap, so tapping a disabled button does nothing rather than fail.
    /// </summary>
    void Tap(params string[] ids)
    {
        foreach (var id in ids)
            app.Views[id].PerformClick();
    }

    /// <summary>
    /// Only the first two cells of a loss row; tests read the third cell alone where they need it.
    /// </summary>
    string[] Row(int row) => new[] { Text($"label{row}_1"), Text($"label{row}_2") };

    [Fact]
    public void FirstLaunchOpensStandard()
    {
        Assert.Equal("Advanced Combat", app.Title);
        Assert.True(V<ToggleButton>("tbStd").Checked);
        Assert.Equal(21, V<Spinner>("spinnerNorm").Count);
        Assert.Equal(21, V<Spinner>("spinnerSpice").Count);
        Assert.False(app.Views["spinnerStar"].Enabled || app.Views["bStarMinus"].Enabled || app.Views["bStarPlus"].Enabled);
        Assert.Equal("0", Text("labelForces"));
        Assert.Equal(new[] { "0", "0" }, Row(1));
        Assert.False(Shown("label2_1"));
        Assert.Equal("GreyRectangle", V<ImageView>("image1_1").Drawable);
    }

    [Theory]
    [InlineData("tbFre", 18, 4, 1, true, false, "Fremen", "Sandworm")]
    [InlineData("tbEmp", 16, 6, 21, true, true, "Emperor", "SandwormUnfolded")]
    [InlineData("tbIx", 14, 8, 21, true, true, "Imperial", "SandwormUnfolded")]
    [InlineData("tbStd", 21, 1, 21, false, true, "GreyRectangle", "SandwormUnfolded")]
    public void FactionSetsRangesControlsAndImages(string toggle, int norms, int stars, int spice, bool starOn, bool spiceOn, string image, string spiceImage)
    {
        // The pick at 5 shows that changing faction puts the normal count back to position 0. For
        // tbStd the toggle is already on, so the tap first flips it off, and the one-checked
        // assertion needs the click handler to turn it back on.
        Pick("spinnerNorm", 5);
        Tap(toggle);
        Assert.Equal(new[] { toggle }, new[] { "tbFre", "tbEmp", "tbIx", "tbStd" }.Where(t => V<ToggleButton>(t).Checked));
        Assert.Equal(new[] { norms, stars, spice }, new[] { "spinnerNorm", "spinnerStar", "spinnerSpice" }.Select(s => V<Spinner>(s).Count));
        Assert.Equal(0, V<Spinner>("spinnerNorm").SelectedItemPosition);
        Assert.Equal(starOn, app.Views["bStarPlus"].Enabled);
        Assert.Equal(spiceOn, app.Views["spinnerSpice"].Enabled);
        Assert.Equal(image, V<ImageView>("imageNorm").Drawable);
        Assert.Equal(image, V<ImageView>("image5_1").Drawable);
        Assert.Equal(spiceImage, V<ImageView>("image5_3").Drawable);
    }

    [Fact]
    public void CountsFollowPicksAndButtonsStopAtTheEnds()
    {
        Tap("bNormMinus");
        Assert.Equal(0, V<Spinner>("spinnerNorm").SelectedItemPosition);
        Tap("bNormPlus", "bNormPlus");
        Assert.Equal("1", Text("labelForces"));
        Pick("spinnerNorm", 20);
        Tap("bNormPlus");
        Assert.Equal(20, V<Spinner>("spinnerNorm").SelectedItemPosition);
        Pick("spinnerSpice", 4);
        // With 20 normals and 4 spice, the expected 12 matches 4 spiced normals at one each plus
        // 16 unspiced at a half.
        Assert.Equal("12", Text("labelForces"));
    }

    [Fact]
    public void StrengthSpicesStarsFirst()
    {
        Tap("tbEmp");
        Pick("spinnerNorm", 10);
        Tap("bStarPlus", "bStarPlus", "bStarPlus");
        Pick("spinnerSpice", 5);
        // The expected 12 matches 3 stars spiced first at 2 each, then 2 spiced normals at 1 and 8
        // unspiced at a half.
        Assert.Equal("12", Text("labelForces"));
    }

    [Fact]
    public void FremenTakeFreeSpiceAndHideTheSpiceColumn()
    {
        Tap("tbFre");
        Pick("spinnerNorm", 5);
        Pick("spinnerStar", 2);
        Assert.Equal("9", Text("labelForces"));
        Assert.False(Shown("label1_3"));
    }

    [Fact]
    public void ImperialIxNormalsAreNeverSpiced()
    {
        Tap("tbIx");
        Pick("spinnerNorm", 4);
        Pick("spinnerSpice", 5);
        // The expected 2 is the 4 normals at a half each, and all 5 spice stays in the spice cell.
        Assert.Equal("2", Text("labelForces"));
        Assert.Equal("5", Text("label1_3"));
    }

    [Fact]
    public void LossRowsTurnStarsIntoNormals()
    {
        Tap("tbEmp");
        Pick("spinnerNorm", 4);
        Pick("spinnerStar", 2);
        // Each row after the first trades one star for two normals, and no row follows the one
        // where the stars run out.
        Assert.Equal(new[] { new[] { "4", "2" }, new[] { "6", "1" }, new[] { "8", "0" } }, new[] { Row(1), Row(2), Row(3) });
        Assert.False(Shown("label4_1") || Shown("label1_3"));
    }

    [Fact]
    public void SpiceCellShowsOnlyWhereSpiceIsLeftOver()
    {
        Tap("tbEmp");
        Pick("spinnerStar", 2);
        Pick("spinnerSpice", 3);
        Assert.Equal(new[] { new[] { "0", "2" }, new[] { "2", "1" }, new[] { "5", "0" } }, new[] { Row(1), Row(2), Row(3) });
        Assert.Equal("1", Text("label1_3"));
        Assert.False(Shown("label2_3"));
    }

    [Fact]
    public void ImperialIxLossRowsStartFromTheAllocation()
    {
        Tap("tbIx");
        Pick("spinnerStar", 7);
        Assert.Equal(new[] { "0", "7" }, Row(1));
        Assert.Equal(new[] { "4", "3" }, Row(5));
        Assert.True(Shown("label5_1"));
    }

    [Fact]
    public void NextLaunchRestoresFactionAndCounts()
    {
        Tap("tbEmp");
        Pick("spinnerNorm", 10);
        Pick("spinnerStar", 3);
        Pick("spinnerSpice", 5);
        app = Launch();
        Assert.True(V<ToggleButton>("tbEmp").Checked);
        Assert.Equal(new[] { 10, 3, 5 }, new[] { "spinnerNorm", "spinnerStar", "spinnerSpice" }.Select(s => V<Spinner>(s).SelectedItemPosition));
        Assert.Equal("12", Text("labelForces"));
    }

    [Fact]
    public void RestoreClampsSavedCountsToTheFactionsRange()
    {
        Preferences.Clear();
        Preferences.Set("fre", true);
        Preferences.Set("norm", 20);
        Preferences.Set("star", 7);
        app = Launch();
        Assert.True(V<ToggleButton>("tbFre").Checked);
        // The Fremen ranges hold 18 normal and 4 star positions, so a saved 20 comes back as 17
        // and a saved 7 as 3.
        Assert.Equal(17, V<Spinner>("spinnerNorm").SelectedItemPosition);
        Assert.Equal(3, V<Spinner>("spinnerStar").SelectedItemPosition);
    }
}
