// Stand-in for the ObjectListView grid (namespace BrightIdeasSoftware), which the package feed
// does not serve: a plain WinForms ListView that shows model objects through column aspect
// getters, filters them with a model filter and raises FormatRow per row. Only the members that
// part 114 (TopNet.Controls.LolView) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>A column that reads its cell text from the row's model object.</summary>
    public class OLVColumn : ColumnHeader
    {
        public AspectGetterDelegate AspectGetter { get; set; }

        public bool IsVisible { get; set; } = true;

        public string ToolTipText { get; set; }

        /// <summary>
        /// With no AspectGetter this stub gives an empty string, whereas ObjectListView falls back
        /// to the column's AspectName and applies its aspect formatting.
        /// </summary>
        public string GetStringValue(object rowObject)
        {
            object value = AspectGetter?.Invoke(rowObject);
            return value == null ? string.Empty : value.ToString();
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; }
    }

    public class FormatRowEventArgs : EventArgs
    {
        public OLVListItem Item { get; internal set; }

        public object Model => Item?.RowObject;

        public int DisplayIndex { get; internal set; }
    }

    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    /// <summary>Keeps the rows where the text of any shown column matches.</summary>
    public class TextMatchFilter : IModelFilter
    {
        private readonly ObjectListView _listView;
        private readonly Func<string, bool> _match;

        private TextMatchFilter(ObjectListView listView, Func<string, bool> match)
        {
            _listView = listView;
            _match = match;
        }

        public static TextMatchFilter Contains(ObjectListView olv, params string[] texts)
        {
            return new TextMatchFilter(olv, cell => texts.Any(t => cell.IndexOf(t, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        public static TextMatchFilter Prefix(ObjectListView olv, params string[] texts)
        {
            return new TextMatchFilter(olv, cell => texts.Any(t => cell.StartsWith(t, StringComparison.CurrentCultureIgnoreCase)));
        }

        public static TextMatchFilter Regex(ObjectListView olv, params string[] texts)
        {
            Regex[] patterns = texts.Select(t => new Regex(t, RegexOptions.IgnoreCase)).ToArray();
            return new TextMatchFilter(olv, cell => patterns.Any(p => p.IsMatch(cell)));
        }

        public bool Filter(object modelObject)
        {
            return _listView.Columns.OfType<OLVColumn>().Any(c => _match(c.GetStringValue(modelObject)));
        }
    }

    /// <summary>A ListView over a list of model objects.</summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        private IEnumerable _objects = new object[0];
        private IModelFilter _modelFilter;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        public event EventHandler<FormatRowEventArgs> FormatRow;

        /// <summary>Every column, shown or not; RebuildColumns shows those that are visible.</summary>
        [Browsable(false)]
        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        /// <summary>
        /// These settings are only stored, and nothing in this stub reads them, while
        /// ObjectListView uses them for header drawing, filter indicators and the right-click
        /// column, command and filter menus.
        /// </summary>
        public bool HeaderUsesThemes { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowCommandMenuOnRightClick { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool ShowHeaderInAllViews { get; set; }
        public bool UseFilterIndicator { get; set; }
        /// <summary>
        /// Setting this does not rebuild the list in this stub, unlike ObjectListView, which
        /// reapplies filtering when the flag changes; the new value takes effect at the next
        /// BuildList.
        /// </summary>
        public bool UseFiltering { get; set; }

        [Browsable(false)]
        public IModelFilter ModelFilter
        {
            get { return _modelFilter; }
            set
            {
                _modelFilter = value;
                BuildList();
            }
        }

        /// <summary>The model objects after the filter, in list order.</summary>
        [Browsable(false)]
        public IEnumerable<object> FilteredObjects => _objects.Cast<object>().Where(o => !UseFiltering || _modelFilter == null || _modelFilter.Filter(o));

        public void SetObjects(IEnumerable collection)
        {
            _objects = collection ?? new object[0];
            BuildList();
        }

        public void RebuildColumns()
        {
            BeginUpdate();
            Columns.Clear();
            Columns.AddRange(AllColumns.Where(c => c.IsVisible).Cast<ColumnHeader>().ToArray());
            EndUpdate();
            BuildList();
        }

        public void BuildList()
        {
            OLVColumn[] shown = Columns.OfType<OLVColumn>().ToArray();
            BeginUpdate();
            Items.Clear();
            int displayIndex = 0;
            foreach (object model in FilteredObjects)
            {
                OLVListItem item = new OLVListItem(model);
                item.Text = shown.Length > 0 ? shown[0].GetStringValue(model) : model?.ToString();
                for (int i = 1; i < shown.Length; i++)
                {
                    item.SubItems.Add(shown[i].GetStringValue(model));
                }
                Items.Add(item);
                FormatRow?.Invoke(this, new FormatRowEventArgs { Item = item, DisplayIndex = displayIndex++ });
            }
            EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
