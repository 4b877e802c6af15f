/*
 * Shows the manager's web sites and registered components in one details list, built once in the
 * constructor from two sequences of XML elements. Each element becomes one row of five columns in
 * either the Systems or the Components group, and the list is not refreshed afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SSCM.Interface
{
    /// <summary>The manager's window: the download web sites and the components registered with it.</summary>
    internal class ManagerForm : Form
    {
        public ManagerForm(IEnumerable<XElement> systems, IEnumerable<XElement> elements)
        {
            Text = SSCMStringLibrary.OemResources.ProductName;
            Width = 720;
            Height = 400;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in new[] { "Group", "Product", "Version", "Language", "Folder" })
            {
                list.Columns.Add(column, 140);
            }
            ListViewGroup sites = list.Groups.Add("systems", "Systems");
            ListViewGroup components = list.Groups.Add("elements", "Components");
            foreach (XElement system in systems)
            {
                // A site fills three of the five columns: its name under Group, its id under
                // Product and its path under Folder. Version and Language stay empty.
                list.Items.Add(new ListViewItem(new[] { (string)system.Attribute("name"), (string)system.Attribute("id"), "", "", (string)system.Attribute("path") }, sites));
            }
            foreach (XElement e in elements)
            {
                list.Items.Add(new ListViewItem(new[] { (string)e.Attribute("group"), (string)e.Attribute("product"), (string)e.Attribute("version"),
                    (string)e.Attribute("language"), (string)e.Attribute("path") }, components));
            }
            Controls.Add(list);
        }
    }
}
