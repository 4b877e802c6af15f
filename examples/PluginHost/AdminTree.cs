// Example host, admin tree part: what the admin client's tree and overview grid do with a plug-in's item nodes -
// registered services and stored item configurations that the management server hands over, the built-in "Add"
// command, the overview grid (summary rows and their edits) and the plug-in's own context menu entries.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Admin;

namespace PluginHost
{
    /// <summary>
    /// Carries out, one command-line option at a time, what the admin client's tree and overview
    /// grid do with a plug-in's item nodes. Program calls Prepare once before any plug-in is
    /// created, and calls Run for each option afterwards.
    /// </summary>
    internal static class AdminTree
    {
        /// <summary>
        /// Holds the plug-ins whose item managers have already been initialised. HashSet.Add
        /// returns false for a repeat, so Init runs once per plug-in however many tree options
        /// follow.
        /// </summary>
        private static readonly HashSet<PluginDefinition> _started = new HashSet<PluginDefinition>();

        /// <summary>Before the plug-in starts: --service "type=uri" registers a service; --stored "plugin;kind;name;key=value;..." is a stored item configuration.</summary>
        public static void Prepare(List<Tuple<string, string>> options)
        {
            // All --service options are handled before any --stored option, whatever their order
            // on the command line.
            foreach (var o in options.Where(o => o.Item1 == "--service"))
            {
                // Splits at the first '=' only, so the URI may itself contain '='. An option
                // without '=' leaves p with one element, and reading p[1] throws
                // IndexOutOfRangeException.
                var p = o.Item2.Split(new[] { '=' }, 2);
                // The type id text doubles as the service name. Guid.Parse throws FormatException
                // if p[0] is not a GUID.
                Configuration.Instance.RegisterServiceUriInfo(Configuration.Instance.ServerFQID.ServerId,
                    new Configuration.ServiceURIInfo { Type = Guid.Parse(p[0]), Name = p[0], UriArray = new[] { p[1] }, Enabled = true });
            }
            foreach (var o in options.Where(o => o.Item1 == "--stored"))
            {
                // Fields are 0 plug-in id, 1 item kind, 2 item name, then key=value properties.
                // For example, "pluginGuid;kindGuid;Cam A;port=80" stores an item "Cam A" whose
                // property port is "80".
                var p = o.Item2.Split(';');
                // Each stored item gets a fresh object id, so the same option given twice stores
                // two distinct items.
                var item = new Item(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), p[2], FolderType.No, Guid.Parse(p[1]));
                // A repeated key overwrites the earlier value. A property without '=' throws when
                // kv[1] is read.
                foreach (var kv in p.Skip(3).Select(x => x.Split(new[] { '=' }, 2))) item.Properties[kv[0]] = kv[1];
                // The item is stored under the plug-in id taken from p[0], not under the id of the
                // plug-in being hosted.
                Configuration.Instance.SaveItemConfiguration(Guid.Parse(p[0]), item);
            }
        }

        /// <summary>--create "node;name", --summary "node", --grid "node;item;column=value", --menu "node;item or empty;entry",
        /// --overview "node;control=value;...;button" (the node's overview page: fields typed, buttons clicked), --detail "node" (its detail page
        /// opened, filled and saved unchanged). False for other options.</summary>
        public static bool Run(PluginDefinition plugin, Tuple<string, string> option)
        {
            // Returning false lets Program.Run offer the option to EventServerHost.Run next.
            if (!new[] { "--create", "--summary", "--grid", "--menu", "--overview", "--detail" }.Contains(option.Item1)) return false;
            // The admin client starts each node's item manager when it first shows the tree.
            if (_started.Add(plugin)) plugin.ItemNodes.ForEach(n => n.ItemManager?.Init());
            // p[0] picks the node by either its plural or its singular name. The remaining fields
            // depend on the option.
            var p = option.Item2.Split(';');
            var node = plugin.ItemNodes.FirstOrDefault(n => n.NodesName == p[0] || n.NodeName == p[0]);
            // An unknown node is reported but still counts as handled, so the caller does not pass
            // the option on.
            if (node == null) { Console.WriteLine($"  {option.Item1} {p[0]}: the plug-in offers no such node ({plugin.ItemNodes.Count} nodes)"); return true; }
            var manager = node.ItemManager;
            // An empty name yields null, which --menu uses to ask for the node-level menu. A name
            // that is not found throws ArgumentException, which the catch below does not handle.
            // Because ?? binds tighter than ?:, the throw applies only to non-empty names.
            Item Find(string name) => string.IsNullOrEmpty(name) ? null : manager.GetItems().FirstOrDefault(i => i.Name == name) ?? throw new ArgumentException("No item named " + name);
            try
            {
                switch (option.Item1)
                {
                    case "--create":
                        // An item is created only when the manager offers ADD, as the tree's Add
                        // command is offered.
                        if (!manager.IsContextMenuValid("ADD")) { Console.WriteLine($"  {node.NodesName}: Add is not offered"); break; }
                        // The new item gets a fresh object id and the node's kind. Its name is set
                        // afterwards through the manager, not through the FQID.
                        manager.CreateItem(null, new FQID(Configuration.Instance.ServerFQID.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, node.Kind));
                        manager.SetItemName(p[1]);
                        Console.WriteLine($"  created {node.NodeName} {manager.GetItemName()}");
                        break;
                    case "--summary":
                        Console.WriteLine($"  {node.NodesName} grid: {string.Join(" | ", manager.GetItemSummaryHeaders().Select(h => h.Name))}");
                        foreach (var item in manager.GetItems())
                            Console.WriteLine($"    {string.Join(" | ", manager.GetItemSummary(item))}");
                        break;
                    // For example, "Cameras;Cam A;2=true" edits column 2 of Cam A's row. If that
                    // cell currently holds a bool, "true" is parsed to a bool; otherwise the text
                    // is stored as-is. bool.Parse throws on text such as "yes".
                    case "--grid":
                        var row = Find(p[1]);
                        var values = manager.GetItemSummary(row);
                        var cell = p[2].Split(new[] { '=' }, 2);
                        // The column is a zero-based index into the row's summary values.
                        var column = int.Parse(cell[0]);
                        values[column] = values[column] is bool ? (object)bool.Parse(cell[1]) : cell[1];
                        // Only the edited column is passed as changed. errIndex reports the column
                        // the manager rejected.
                        var saved = manager.ValidateAndSaveItemSummary(row, values, new List<int> { column }, out var errIndex);
                        Console.WriteLine($"  grid {p[1]} column {column}: {(saved ? "saved" : "refused at column " + errIndex)}");
                        break;
                    // Fields after the node name are either control=value pairs or bare control
                    // names. A bare name is clicked as a button, so fields meant to be read by
                    // that button must come before it.
                    case "--overview":
                        var page = manager.GenerateOverviewUserControl();
                        // The page is initialised before any field is set.
                        page.Init(null);
                        foreach (var field in p.Skip(1).Select(f => f.Split(new[] { '=' }, 2)))
                        {
                            // Finds the control by name in nested containers too. Single throws if
                            // no control, or more than one, has that name.
                            var control = page.Controls.Find(field[0], true).Single();
                            // A bare name must name a Button, or the cast throws
                            // InvalidCastException.
                            if (field.Length == 1) ((System.Windows.Forms.Button)control).PerformClick();
                            else if (control is System.Windows.Forms.ComboBox combo) combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString() == field[1]);
                            else if (control is System.Windows.Forms.NumericUpDown number) number.Value = decimal.Parse(field[1]);
                            else if (control is System.Windows.Forms.CheckBox check) check.Checked = bool.Parse(field[1]);
                            else control.Text = field[1];
                        }
                        // Only ListBoxes placed directly on the page are printed: OfType does not
                        // descend into containers, unlike the recursive Find above.
                        foreach (var list in page.Controls.OfType<System.Windows.Forms.ListBox>())
                            Console.WriteLine($"  {node.NodesName} overview {list.Name}: {string.Join(", ", list.Items.Cast<object>().Select(i => list.GetItemText(i)))}");
                        page.Close();
                        break;
                    case "--detail":
                        var detail = manager.GenerateDetailUserControl();
                        // Passes no item to FillUserControl and then saves the page without
                        // changes.
                        manager.FillUserControl(null);
                        Console.WriteLine($"  {node.NodeName} detail page {detail?.GetType().Name}: {(manager.ValidateAndSaveUserControl() ? "saved" : "refused")}");
                        manager.ReleaseUserControl();
                        break;
                    case "--menu":
                        // An empty item field gives a null target, asking for the node's own menu.
                        var target = Find(p[1]);
                        var entries = manager.GetContextMenu(target);
                        Console.WriteLine($"  menu on {target?.Name ?? node.NodesName}: {string.Join(", ", entries.Select(e => e.DisplayName))}");
                        // Takes the first entry whose display name matches exactly.
                        var entry = entries.FirstOrDefault(e => e.DisplayName == p[2]);
                        if (entry == null) { Console.WriteLine($"    no entry {p[2]}"); break; }
                        entry.Click();
                        Console.WriteLine($"    clicked {p[2]}");
                        break;
                }
            }
            catch (Exception ex) when (ex is System.IO.FileNotFoundException || ex is TypeLoadException)
            {
                // The entry opens a WPF window or message box, which this runtime lacks (Mono).
                Console.WriteLine($"    {option.Item1} {option.Item2}: needs WPF, not run here ({ex.GetType().Name})");
            }
            // Every recognised option returns true, including one that stopped on the WPF-related
            // exceptions caught above.
            return true;
        }
    }
}
