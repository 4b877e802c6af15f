/*
 * Provides property-grid editors. Two editors reuse the stock file and folder dialogs unchanged,
 * and DropDownEditor gives the others a shared drop-down flow. EditValue gets the editor service
 * from the provider, and each subclass builds a list box or an up-down box, shows it under the
 * cell and returns the chosen value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelveDex.CustomProperties.Editors
{
    /// <summary>Picks a file name with the open-file dialog.</summary>
    public class UIFileNameEditor : FileNameEditor
    {
    }

    /// <summary>Picks a folder with the folder browser.</summary>
    public class UIFolderNameEditor : FolderNameEditor
    {
    }

    /// <summary>Base of the editors that drop a control under the grid cell.</summary>
    public abstract class DropDownEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // With a null provider or no editor service, no control is shown and the value comes
            // back unchanged.
            if (svc == null) return value;
            return Edit(svc, value);
        }

        protected abstract object Edit(IWindowsFormsEditorService svc, object value);
    }

    /// <summary>Chooses one of ListValues from a drop-down list.</summary>
    public class UIGenericListEditor : DropDownEditor
    {
        public List<string> ListValues { get; set; } = new List<string>();

        protected override object Edit(IWindowsFormsEditorService svc, object value)
        {
            var lb = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = true };
            lb.Items.AddRange(ListValues.ToArray());
            // A value that is not a string, or not in the list, leaves nothing selected, and
            // clicking any item closes the drop-down.
            lb.SelectedItem = value as string;
            lb.Click += (s, e) => svc.CloseDropDown();
            svc.DropDownControl(lb);
            // DropDownControl blocks until the drop-down closes. If no item was chosen, the old
            // value is kept.
            return lb.SelectedItem ?? value;
        }
    }

    /// <summary>Edits a whole number between MinValue and MaxValue with an up-down box.</summary>
    public class UpDownIntegerEditor : DropDownEditor
    {
        public int MinValue { get; set; } = int.MinValue;
        public int MaxValue { get; set; } = int.MaxValue;
        public int Increment { get; set; } = 1;

        protected override object Edit(IWindowsFormsEditorService svc, object value)
        {
            var ud = new NumericUpDown { Minimum = MinValue, Maximum = MaxValue, Increment = Increment };
            // The value is clamped before it is assigned, because NumericUpDown throws on values
            // outside Minimum..Maximum. For example, 150 with MaxValue 100 shows 100, and null
            // starts at 0.
            ud.Value = Math.Min(MaxValue, Math.Max(MinValue, Convert.ToInt32(value ?? 0)));
            svc.DropDownControl(ud);
            // NumericUpDown holds a decimal, so it is cast back to int here.
            return (int)ud.Value;
        }
    }

    /// <summary>Edits a decimal number between MinValue and MaxValue with an up-down box.</summary>
    public class UpDownDecimalEditor : DropDownEditor
    {
        public decimal MinValue { get; set; } = decimal.MinValue;
        public decimal MaxValue { get; set; } = decimal.MaxValue;
        public decimal Increment { get; set; } = 1.0m;
        public int DecimalPlaces { get; set; } = 2;

        protected override object Edit(IWindowsFormsEditorService svc, object value)
        {
            var ud = new NumericUpDown { Minimum = MinValue, Maximum = MaxValue, Increment = Increment, DecimalPlaces = DecimalPlaces };
            // The same clamp as the integer editor, with null starting at 0m.
            ud.Value = Math.Min(MaxValue, Math.Max(MinValue, Convert.ToDecimal(value ?? 0m)));
            svc.DropDownControl(ud);
            return ud.Value;
        }
    }
}
