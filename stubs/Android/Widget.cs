// Stand-in of the Android platform's widgets (Mono.Android), not the real ones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ToggleButton : Button
    {
        bool isChecked;
        public ToggleButton(Context context) : base(context) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }

        public bool Checked
        {
            get => isChecked;
            set { isChecked = value; Text = value ? TextOn : TextOff; }
        }

        // As on a device, a tap flips the state before the click listeners run.
        public override bool PerformClick()
        {
            if (Enabled)
                Checked = !Checked;
            return base.PerformClick();
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        // The name of the drawable shown.
        public string Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            var name = Context.ResourceName("Drawable", resId);
            if (Directory.GetFiles(Context.ResourceFolder("drawable"), name + ".*").Length == 0)
                throw new FileNotFoundException($"Drawable {name} not found");
            Drawable = name;
        }
    }

    public class ArrayAdapter
    {
        readonly List<string> items;
        ArrayAdapter(List<string> items) { this.items = items; }

        public int Count => items.Count;
        public string GetItem(int position) => items[position];

        /// <summary>
        /// This stub ignores textViewResId, the row layout id; a device's ArrayAdapter builds each
        /// item's view from that layout.
        /// </summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(Context.Value("string-array", context.ResourceName("Array", textArrayResId))
                .Elements("item").Select(i => i.Value).ToList());

        /// <summary>
        /// The layout id is ignored here, so the stub has no drop-down rows; a device's
        /// ArrayAdapter uses it to build each drop-down row.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }

    public class AdapterView : View
    {
        public AdapterView(Context context) : base(context) { }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        protected void OnItemSelected() => ItemSelected?.Invoke(this, new ItemSelectedEventArgs());

        public class ItemSelectedEventArgs : EventArgs { }
    }

    public class Spinner : AdapterView
    {
        ArrayAdapter adapter;
        public Spinner(Context context) : base(context) { }

        // A new list selects its first item.
        public ArrayAdapter Adapter
        {
            get => adapter;
            set { adapter = value; SelectedItemPosition = 0; }
        }

        public int Count => adapter?.Count ?? 0;
        public int SelectedItemPosition { get; private set; }
        public string SelectedItem => adapter.GetItem(SelectedItemPosition);

        // As on a device, a selection tells the listeners.
        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            OnItemSelected();
        }
    }
}
