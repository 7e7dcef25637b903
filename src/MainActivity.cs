/*
 * Computes a combat force value from three counts picked on spinners (normal units, starred units
 * and spice) under one of four faction toggles, and shows a short table of how the forces change
 * as starred units are lost. Each spinner's selected index is the count itself. The faction
 * handlers swap the spinner adapters, enable or disable the star and spice controls, and switch
 * the images. Every change ends in updateForcesAndLosses. That method calls applySpice to split
 * spice between starred and normal units, shows the force value, saves the allocation to
 * Xamarin.Essentials preferences and fills up to maxLossRows display rows. OnCreate wires the
 * controls, sets defaults, then restores the saved faction before the saved counts.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Widget;
using static Android.Widget.AdapterView;

namespace Dune2019AdvancedCombatAndroid
{
    [Activity(Label = "@string/app_title", Theme = "@style/AppTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : AppCompatActivity
    {
        // Control references.
        Spinner spinnerNorm, spinnerStar, spinnerSpice;
        /// <summary>
        /// Exactly one toggle ends up checked after any click, because each click handler sets all
        /// four explicitly, so the toggles behave as a radio group.
        /// </summary>
        ToggleButton tbFre, tbEmp, tbIx, tbStd;
        /// <summary>
        /// Each plus/minus button steps its spinner's index by one. The star and spice pairs are
        /// disabled together with their spinner whenever that count is fixed at zero. The normal
        /// pair only exists as locals in OnCreate.
        /// </summary>
        Button bStarMinus, bStarPlus, bSpiceMinus, bSpicePlus;
        /// <summary>
        /// Receives the float from applySpice, so half values such as 6.5 can appear.
        /// </summary>
        TextView labelForces;
        /// <summary>
        /// Header images for the normal, star and spice columns. The faction handlers replace them
        /// along with every loss-row image.
        /// </summary>
        ImageView imageNorm,imageStar,imageSpice;

        // The loss labels and images are parsed out from XML. They're referenced by their row. There are always the same
        // number of rows, but the losses might be greater or less than the max displayed. Each tuple has the normal, star,
        // and spice values corresponding to the label/image.
        List<Tuple<TextView,TextView,TextView>> lossesLabels = new List<Tuple<TextView, TextView, TextView>>();
        /// <summary>
        /// Parallel to lossesLabels: index i in both lists is the same display row, with
        /// Item1/Item2/Item3 being the normal/star/spice columns.
        /// </summary>
        List<Tuple<ImageView,ImageView,ImageView>> lossesImages = new List<Tuple<ImageView, ImageView, ImageView>>();
        /// <summary>
        /// The number of rows that can be shown, taken as the smaller list count so an index never
        /// runs past either list. Later entries in the losses list are simply not displayed.
        /// </summary>
        int maxLossRows;

        /// <summary>
        /// The four setNorm variants differ only in the array resource. Replacing the adapter and
        /// reselecting index 0 ensures that a count from the previous faction never carries over
        /// into a list of a different length.
        /// </summary>
        void setNorm20()
        {
            // The second argument is the layout of the closed spinner. The drop-down rows get
            // their own layout on the next line.
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.normal_perdayval20,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerNorm.Adapter = a;
            setSpinnerValue(spinnerNorm,0);
        }
        /// <summary>
        /// Same as setNorm20 but with the 17-entry resource array for the Fremen normal count.
        /// </summary>
        void setNorm17()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.normal_perdayval17,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerNorm.Adapter = a;
            setSpinnerValue(spinnerNorm,0);
        }
        /// <summary>
        /// Same pattern, used by the Emperor handler.
        /// </summary>
        void setNorm15()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.normal_perdayval15,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerNorm.Adapter = a;
            setSpinnerValue(spinnerNorm,0);
        }
        /// <summary>
        /// Same pattern, used by the Imperial IX handler.
        /// </summary>
        void setNorm13()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.normal_perdayval13,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerNorm.Adapter = a;
            setSpinnerValue(spinnerNorm,0);
        }
        /// <summary>
        /// The setStar variants other than setStar0 re-enable the spinner and its buttons, because
        /// a previous setStar0 may have left them disabled.
        /// </summary>
        void setStar7()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.star_perdayval7,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerStar.Adapter = a;
            setSpinnerValue(spinnerStar,0);
            spinnerStar.Enabled = true;
            bStarMinus.Enabled = true;
            bStarPlus.Enabled = true;
        }
        void setStar5()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.star_perdayval5,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerStar.Adapter = a;
            setSpinnerValue(spinnerStar,0);
            spinnerStar.Enabled = true;
            bStarMinus.Enabled = true;
            bStarPlus.Enabled = true;
        }

        void setStar3()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.star_perdayval3,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerStar.Adapter = a;
            setSpinnerValue(spinnerStar,0);
            spinnerStar.Enabled = true;
            bStarMinus.Enabled = true;
            bStarPlus.Enabled = true;
        }

        /// <summary>
        /// Disables the star controls. applySpice checks spinnerStar.Enabled and treats the starred
        /// count as 0 whenever it is off, whatever index is selected.
        /// </summary>
        void setStar0()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.star_perdayval0,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerStar.Adapter = a;
            setSpinnerValue(spinnerStar,0);
            spinnerStar.Enabled = false;
            bStarMinus.Enabled = false;
            bStarPlus.Enabled = false;
        }

        /// <summary>
        /// Reuses the normal-count array for spice, so spice offers the same range of counts as
        /// normal units do in the standard setup.
        /// </summary>
        void setSpice20()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.normal_perdayval20,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerSpice.Adapter = a;
            setSpinnerValue(spinnerSpice,0);
            spinnerSpice.Enabled = true;
            bSpiceMinus.Enabled = true;
            bSpicePlus.Enabled = true;
        }
        /// <summary>
        /// Reuses the star-zero array and disables the spice controls. It is only used for the
        /// Fremen faction, where applySpice ignores this spinner anyway.
        /// </summary>
        void setSpice0()
        {
            var a = ArrayAdapter.CreateFromResource(this,Resource.Array.star_perdayval0,Resource.Layout.support_simple_spinner_dropdown_item);
                        a.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerSpice.Adapter = a;
            setSpinnerValue(spinnerSpice,0);
            spinnerSpice.Enabled = false;
            bSpiceMinus.Enabled = false;
            bSpicePlus.Enabled = false;
        }

        /// <summary>
        /// Shared by all three spinners, so any selection change, including the SetSelection calls
        /// in this class, recomputes the display.
        /// </summary>
        void spinner_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            updateText();
        }

        /// <summary>
        /// Max is applied last, so when max is below min the result is max: clamp(5,0,-1) returns
        /// -1.
        /// </summary>
        int clamp(int a,int min, int max)
        {
            return Math.Min(Math.Max(a, min), max);
        }

        // We're always use the max index for the given spinner for min/max bounds.
        void setSpinnerValue(Spinner spinner,int value)
        {
            // Bounds are 0 and the last index. With an empty adapter, Count-1 is -1 and the clamp
            // returns -1.
            spinner.SetSelection(clamp(value,0,spinner.Count-1));
        }
        /// <summary>
        /// Relative step built on setSpinnerValue, so pressing minus at index 0 stays at 0 and
        /// pressing plus at the last index stays there.
        /// </summary>
        void modSpinnerValue(Spinner spinner,int value)
        {
            setSpinnerValue(spinner,spinner.SelectedItemPosition+value);
        }
        /// <summary>
        /// Spice goes to starred units first, then to normals. Spiced starred units count 2, plain
        /// starred 1, spiced normals 1 and plain normals 0.5. Example, Emperor with 10 normal, 3
        /// starred and 5 spice: spicedStarred 3, spice 2, spicedNormal 2, normal 8, so forces =
        /// 4+0+2+6 = 12.
        /// </summary>
        void applySpice(out float forces,out int spice,out int normal,out int starred,out int spicedNormal,out int spicedStarred)
        {
            // For Fremen the spice spinner is bypassed with 1000, which in practice spices every
            // unit. With 10 normal and 3 starred, forces = 10+6 = 16 and 987 spice is left over.
            spice = tbFre.Checked ? 1000 : spinnerSpice.SelectedItemPosition;
            normal = spinnerNorm.SelectedItemPosition;
            // Reading Enabled rather than the index keeps factions without starred units at zero.
            starred = spinnerStar.Enabled ? spinnerStar.SelectedItemPosition : 0;
            // Apply simultaneous spice.
            spicedStarred = Math.Min(spice,starred);
            // spicedStarred never exceeds spice, so spice stays non-negative here.
            spice = spice - spicedStarred;
            // Apply spice to starred.
            starred = starred - spicedStarred;
            // After applying the star spice, use the rest to spice normals.
            // Imperial IX intel!
            spicedNormal = tbIx.Checked ? 0 : Math.Min(spice,normal);
            // With Imperial IX on, spicedNormal is 0, so normals stay unspiced and any spice left
            // after the starred units is returned unused. Example: 5 normal, 2 starred, 4 spice
            // gives forces 2.5+0+0+4 = 6.5 with 2 spice left.
            normal = normal - spicedNormal;
            // Any remaining spice is discarded.
            spice = spice - spicedNormal;
            // Only the leftover spice returned through the out parameter is used, by the loss
            // rows; the force value ignores it.
            forces = normal/2f + starred + spicedNormal + spicedStarred*2;
        }

        /// <summary>
        /// The first row is the current allocation. Each following row simulates losing one starred
        /// unit and replacing it with normals, until no starred units remain or a size limit stops
        /// the simulation. Only the first maxLossRows rows are shown.
        /// </summary>
        void updateForcesAndLosses()
        {
            // Tuples are (star total, normal total, remaining spice), which is a different order
            // from the display columns (normal, star, spice).
            List<Tuple<int,int,int>> losses = new List<Tuple<int, int, int>>();
            int spice;
            int normal,starred,spicedNormal,spicedStarred;
            float forces;
            applySpice(out forces,out spice,out normal,out starred,out spicedNormal,out spicedStarred);
            // Shown with the default float formatting, so whole values print without a decimal
            // part.
            labelForces.Text = forces.ToString();

            // Store the allocation.
            Xamarin.Essentials.Preferences.Set("norm",normal+spicedNormal);
            // The saved counts are the totals before the spice split, i.e. the spinner positions,
            // so restoring puts the spinners back where they were. The star total is 0 whenever
            // the star spinner is disabled.
            Xamarin.Essentials.Preferences.Set("star",starred+spicedStarred);
            // Saves the spinner position, not the 1000 that Fremen uses, so restoring never pushes
            // an out-of-range index.
            Xamarin.Essentials.Preferences.Set("spice",spinnerSpice.SelectedItemPosition);
            Xamarin.Essentials.Preferences.Set("emp",tbEmp.Checked);
            Xamarin.Essentials.Preferences.Set("ix",tbIx.Checked);
            Xamarin.Essentials.Preferences.Set("fre",tbFre.Checked);
            Xamarin.Essentials.Preferences.Set("std",tbStd.Checked);

            // Base case for loss calculations.
            losses.Add(new Tuple<int, int, int>(starred+spicedStarred, normal+spicedNormal, spice));

            // Create losses list for display purposes.
            while(starred+spicedStarred>0)
            {
                // With Imperial IX, each lost starred unit, plain or spiced, becomes one plain
                // normal, and spice is untouched. Example: star 2, normal 5, spice 2 yields rows
                // (2,5,2), (1,6,2), (0,7,2).
                if(tbIx.Checked)
                {
                    // Imperial IX losses.
                    if(starred > 0)
                    {
                        // Every branch of the loop reduces the star total by one or breaks, which
                        // is what ends the while loop.
                        starred--;
                        normal++;
                    }
                    else if(spicedStarred > 0)
                    {
                        spicedStarred--;
                        normal++;
                    }
                    losses.Add(new Tuple<int, int, int>(starred+spicedStarred, normal+spicedNormal, spice));
                }
                else if(starred > 0)
                {
                    // First shave off the black star.
                    starred--;
                    // With Imperial IX off, any plain starred units left after applySpice mean the
                    // spice was used up. Spice is therefore 0 here, and a lost plain star becomes
                    // two plain normals.
                    normal += 2;

                    // At this point, if we've entered the starred only losses, then (normal+starred+spicedNormal+spicedStarred)
                    // should be greater than 20. This is a weakness of the display, but the original game's
                    // display can be deceived by enemies having the full 2* dreadnaught array +24.
                    if(normal+starred+spicedNormal+spicedStarred>20)
                    {
                        // Fixed limit of 20 units, independent of the faction's spinner size.
                        // Example: normal 15, starred 4, spice 0 gives the row (3,17,0), then
                        // normal 19 with 3 stars left makes 22 > 20, and the row is not added.
                        break;
                    }
                    losses.Add(new Tuple<int, int, int>(starred+spicedStarred, normal+spicedNormal, spice));
                }
                else if(spicedStarred > 0)
                {
                    // Reached only with Imperial IX off and no plain starred units left. A lost
                    // spiced star becomes one spiced normal, plus a second spiced normal if
                    // leftover spice remains, otherwise two more plain normals.
                    spicedStarred--;

                    // When Imperial IX is off, the spice from Black Stars purges ahead of the black stars. 
                    if(tbIx.Checked)
                    {
                        spice++;
                        normal += 2;
                    }
                    else
                    {
                        spicedNormal++;
                    }

                    // v This extra block is in case for some reason the black stars are lost after normals v
                    if(spice > 0 && !tbIx.Checked)
                    {
                        spice--;
                        spicedNormal++;
                    }
                    else
                    {
                        normal += 2;
                    }

                    // If the normals get outnumbered, end early.
                    if(normal+spicedNormal>spinnerNorm.Count-1)
                    {
                        // Stops once the normal total exceeds the highest count the current
                        // faction's normal spinner offers, and that row is not added.
                        break;
                    }

                    // Base case for losses.
                    losses.Add(new Tuple<int, int, int>(starred+spicedStarred, normal+spicedNormal, spice));
                }
            }

            // Hide all losses.
            for(int i=0;i<maxLossRows;i++)
            {
                // Every row is hidden first, so rows from an earlier, longer result do not stay
                // visible.
                var labels = lossesLabels[i];
                var images = lossesImages[i];
                labels.Item1.Visibility = ViewStates.Invisible;
                labels.Item2.Visibility = ViewStates.Invisible;
                labels.Item3.Visibility = ViewStates.Invisible;
                images.Item1.Visibility = ViewStates.Invisible;
                images.Item2.Visibility = ViewStates.Invisible;
                images.Item3.Visibility = ViewStates.Invisible;
            }

            // Display losses whether or not they show as individual losses.
            for(int i=0;i<Math.Min(maxLossRows,losses.Count);i++)
            {
                // The normal and star columns are always shown for rows that have data. The spice
                // column is left hidden unless the check below passes.
                var labels = lossesLabels[i];
                var images = lossesImages[i];
                labels.Item1.Visibility = ViewStates.Visible;
                labels.Item2.Visibility = ViewStates.Visible;
                images.Item1.Visibility = ViewStates.Visible;
                images.Item2.Visibility = ViewStates.Visible;
                // The first label column is normals, so it takes tuple Item2. The star column
                // takes Item1.
                labels.Item1.Text = losses[i].Item2.ToString();
                labels.Item2.Text = losses[i].Item1.ToString();
                // Spice is shown only when some is left. It is never shown for Fremen, whose spice
                // total would show the leftover of the artificial 1000.
                if(losses[i].Item3 > 0 && !tbFre.Checked)
                {
                    labels.Item3.Visibility = ViewStates.Visible;
                    images.Item3.Visibility = ViewStates.Visible;
                    labels.Item3.Text = losses[i].Item3.ToString();
                }
            }
        }

        /// <summary>
        /// The single refresh entry point used by the spinner handler, the faction handlers and
        /// OnCreate.
        /// </summary>
        void updateText()
        {
            updateForcesAndLosses();
        }

        /// <summary>
        /// Each faction handler sets all four toggles, swaps the adapters (which resets every count
        /// to 0), refreshes, then switches the header and loss-row images. Fremen gets 17 normals
        /// and 3 starred units, with spice disabled because applySpice substitutes 1000.
        /// </summary>
        void freClick(object sender,EventArgs e)
        {
            tbFre.Checked = true;
            tbEmp.Checked = false;
            tbIx.Checked = false;
            tbStd.Checked = false;
            // Adapter swaps come before updateText so the refresh reads the new faction's spinners
            // and the Enabled flags set here.
            setNorm17();
            setStar3();
            setSpice0();
            updateText();
            // Images are set after the refresh, so a loss row shown by updateText switches its
            // picture as part of this handler.
            imageNorm.SetImageResource(Resource.Drawable.Fremen);
            imageStar.SetImageResource(Resource.Drawable.FremenStar);
            imageSpice.SetImageResource(Resource.Drawable.Sandworm);
            for (int i=0;i<maxLossRows;i++)
            {
                var images = lossesImages[i];
                images.Item1.SetImageResource(Resource.Drawable.Fremen);
                images.Item2.SetImageResource(Resource.Drawable.FremenStar);
                images.Item3.SetImageResource(Resource.Drawable.Sandworm);
            }
        }
        /// <summary>
        /// Emperor: 15 normals, 5 starred and 20 spice, with all controls enabled.
        /// </summary>
        void empClick(object sender,EventArgs e)
        {
            tbFre.Checked = false;
            tbEmp.Checked = true;
            tbIx.Checked = false;
            tbStd.Checked = false;
            setNorm15();
            setStar5();
            setSpice20();
            updateText();
            imageNorm.SetImageResource(Resource.Drawable.Emperor);
            imageStar.SetImageResource(Resource.Drawable.EmperorStar);
            imageSpice.SetImageResource(Resource.Drawable.SandwormUnfolded);
            for (int i=0;i<maxLossRows;i++)
            {
                var images = lossesImages[i];
                images.Item1.SetImageResource(Resource.Drawable.Emperor);
                images.Item2.SetImageResource(Resource.Drawable.EmperorStar);
                images.Item3.SetImageResource(Resource.Drawable.SandwormUnfolded);
            }
        }
        /// <summary>
        /// Imperial IX: 13 normals, 7 starred and 20 spice. Checking tbIx here also switches
        /// applySpice and the loss loop to their Imperial IX rules.
        /// </summary>
        void ixClick(object sender,EventArgs e)
        {
            tbFre.Checked = false;
            tbEmp.Checked = false;
            tbIx.Checked = true;
            tbStd.Checked = false;
            setNorm13();
            setSpice20();
            setStar7();
            updateText();
            imageNorm.SetImageResource(Resource.Drawable.Imperial);
            imageStar.SetImageResource(Resource.Drawable.ImperialStar);
            imageSpice.SetImageResource(Resource.Drawable.SandwormUnfolded);
            for (int i=0;i<maxLossRows;i++)
            {
                var images = lossesImages[i];
                images.Item1.SetImageResource(Resource.Drawable.Imperial);
                images.Item2.SetImageResource(Resource.Drawable.ImperialStar);
                images.Item3.SetImageResource(Resource.Drawable.SandwormUnfolded);
            }
        }
        /// <summary>
        /// Standard: 20 normals and 20 spice. The star controls are disabled, so the starred count
        /// is always 0 and the loss table holds only the base row.
        /// </summary>
        void stdClick(object sender,EventArgs e)
        {
            tbFre.Checked = false;
            tbEmp.Checked = false;
            tbIx.Checked = false;
            tbStd.Checked = true;
            setNorm20();
            setStar0();
            setSpice20();
            updateText();
            imageNorm.SetImageResource(Resource.Drawable.GreyRectangle);
            imageStar.SetImageResource(Resource.Drawable.BlackStar);
            imageSpice.SetImageResource(Resource.Drawable.SandwormUnfolded);
            for (int i=0;i<maxLossRows;i++)
            {
                var images = lossesImages[i];
                images.Item1.SetImageResource(Resource.Drawable.GreyRectangle);
                images.Item2.SetImageResource(Resource.Drawable.BlackStar);
                images.Item3.SetImageResource(Resource.Drawable.SandwormUnfolded);
            }
        }

        /// <summary>
        /// The order matters. Views are looked up before use, defaults are set before the handlers
        /// are attached, and the saved faction is applied before the saved counts.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials is initialised before the Preferences calls further down use it.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            spinnerNorm = FindViewById<Spinner>(Resource.Id.spinnerNorm);
            spinnerStar = FindViewById<Spinner>(Resource.Id.spinnerStar);
            spinnerSpice = FindViewById<Spinner>(Resource.Id.spinnerSpice);
            tbFre = FindViewById<ToggleButton>(Resource.Id.tbFre);
            tbEmp = FindViewById<ToggleButton>(Resource.Id.tbEmp);
            tbIx = FindViewById<ToggleButton>(Resource.Id.tbIx);
            tbStd = FindViewById<ToggleButton>(Resource.Id.tbStd);
            bStarMinus = FindViewById<Button>(Resource.Id.bStarMinus);
            bStarPlus = FindViewById<Button>(Resource.Id.bStarPlus);
            bSpiceMinus = FindViewById<Button>(Resource.Id.bSpiceMinus);
            bSpicePlus = FindViewById<Button>(Resource.Id.bSpicePlus);
            labelForces = FindViewById<TextView>(Resource.Id.labelForces);
            imageNorm = FindViewById<ImageView>(Resource.Id.imageNorm);
            imageStar = FindViewById<ImageView>(Resource.Id.imageStar);
            imageSpice = FindViewById<ImageView>(Resource.Id.imageSpice);

            // And form this this hell rat's nest.
            lossesLabels.Add(new Tuple<TextView,TextView,TextView>(FindViewById<TextView>(Resource.Id.label1_1),FindViewById<TextView>(Resource.Id.label1_2),FindViewById<TextView>(Resource.Id.label1_3)));
            lossesLabels.Add(new Tuple<TextView,TextView,TextView>(FindViewById<TextView>(Resource.Id.label2_1),FindViewById<TextView>(Resource.Id.label2_2),FindViewById<TextView>(Resource.Id.label2_3)));
            lossesLabels.Add(new Tuple<TextView,TextView,TextView>(FindViewById<TextView>(Resource.Id.label3_1),FindViewById<TextView>(Resource.Id.label3_2),FindViewById<TextView>(Resource.Id.label3_3)));
            lossesLabels.Add(new Tuple<TextView,TextView,TextView>(FindViewById<TextView>(Resource.Id.label4_1),FindViewById<TextView>(Resource.Id.label4_2),FindViewById<TextView>(Resource.Id.label4_3)));
            lossesLabels.Add(new Tuple<TextView,TextView,TextView>(FindViewById<TextView>(Resource.Id.label5_1),FindViewById<TextView>(Resource.Id.label5_2),FindViewById<TextView>(Resource.Id.label5_3)));

            lossesImages.Add(new Tuple<ImageView,ImageView,ImageView>(FindViewById<ImageView>(Resource.Id.image1_1),FindViewById<ImageView>(Resource.Id.image1_2),FindViewById<ImageView>(Resource.Id.image1_3)));
            lossesImages.Add(new Tuple<ImageView,ImageView,ImageView>(FindViewById<ImageView>(Resource.Id.image2_1),FindViewById<ImageView>(Resource.Id.image2_2),FindViewById<ImageView>(Resource.Id.image2_3)));
            lossesImages.Add(new Tuple<ImageView,ImageView,ImageView>(FindViewById<ImageView>(Resource.Id.image3_1),FindViewById<ImageView>(Resource.Id.image3_2),FindViewById<ImageView>(Resource.Id.image3_3)));
            lossesImages.Add(new Tuple<ImageView,ImageView,ImageView>(FindViewById<ImageView>(Resource.Id.image4_1),FindViewById<ImageView>(Resource.Id.image4_2),FindViewById<ImageView>(Resource.Id.image4_3)));
            lossesImages.Add(new Tuple<ImageView,ImageView,ImageView>(FindViewById<ImageView>(Resource.Id.image5_1),FindViewById<ImageView>(Resource.Id.image5_2),FindViewById<ImageView>(Resource.Id.image5_3)));
            // Both lists get five rows here, so up to five loss rows can be displayed.
            maxLossRows = Math.Min(lossesLabels.Count,lossesImages.Count);

            // Set the default state of all spinners.
            setNorm20();
            // Standard-faction defaults, so the spinners have adapters even if nothing is
            // restored.
            setStar0();
            setSpice20();

            // Attached after the defaults so the first refresh happens through the explicit
            // updateText at the end.
            spinnerNorm.ItemSelected += new EventHandler<ItemSelectedEventArgs>(spinner_ItemSelected);
            spinnerStar.ItemSelected += new EventHandler<ItemSelectedEventArgs>(spinner_ItemSelected);
            spinnerSpice.ItemSelected += new EventHandler<ItemSelectedEventArgs>(spinner_ItemSelected);
            tbFre.Click += new EventHandler(freClick);
            tbEmp.Click += new EventHandler(empClick);
            tbIx.Click += new EventHandler(ixClick);
            tbStd.Click += new EventHandler(stdClick);

            // The normal-count buttons are never disabled, so they are only kept as locals.
            var normMinus = FindViewById<Button>(Resource.Id.bNormMinus);
            var normPlus = FindViewById<Button>(Resource.Id.bNormPlus);
            normMinus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerNorm,-1);
            });
            normPlus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerNorm,1);
            });
            bStarMinus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerStar,-1);
            });
            bStarPlus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerStar,1);
            });
            bSpiceMinus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerSpice,-1);
            });
            bSpicePlus.Click += new EventHandler((sender, e) => {
                modSpinnerValue(spinnerSpice,1);
            });

            // Attempt to restore settings.
            int norm = Xamarin.Essentials.Preferences.Get("norm",0);
            int star = Xamarin.Essentials.Preferences.Get("star",0);
            int spice = Xamarin.Essentials.Preferences.Get("spice",0);
            bool emp = Xamarin.Essentials.Preferences.Get("emp",false);
            bool ix = Xamarin.Essentials.Preferences.Get("ix",false);
            bool fre = Xamarin.Essentials.Preferences.Get("fre",false);
            bool std = Xamarin.Essentials.Preferences.Get("std",false);
            // With no faction flag saved (first launch), Standard is selected.
            std = std | (!(emp || ix || fre));

            // Restore flag state.
            if(fre)
            {
                // Handlers are called with null sender and args, which they never read. If several
                // flags were saved, the later call wins, in the order Fremen, Imperial IX,
                // Emperor, Standard.
                freClick(null,null);
            }
            if(ix)
            {
                ixClick(null,null);
            }
            if(emp)
            {
                empClick(null,null);
            }
            if(std)
            {
                stdClick(null,null);
            }
            // Counts are restored only after the faction, because each faction handler swaps the
            // adapters and resets them to index 0. setSpinnerValue then clamps a stored count to
            // the new faction's range.
            setSpinnerValue(spinnerNorm,norm);
            setSpinnerValue(spinnerStar,star);
            setSpinnerValue(spinnerSpice,spice);

            updateText();
        }
        /// <summary>
        /// Forwards permission results to Xamarin.Essentials before the base handling.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
