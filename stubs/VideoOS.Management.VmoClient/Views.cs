// Stand-in for the management server's object-model client (VMO): public view groups, views and view layouts,
// kept in the in-process ServerState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace VideoOS.Management.VmoClient
{
    /// <summary>
    /// A top-level group adds itself to the server's state on Create, and a subgroup adds itself to
    /// its parent. Views join their group the same way. Ids are made locally from new GUIDs, and
    /// Create does no duplicate check.
    /// </summary>
    public class PublicViewGroup
    {
        private readonly ManagementServer _managementServer;
        private readonly PublicViewGroup _parent;
        private readonly List<PublicViewGroup> _groups = new List<PublicViewGroup>();
        private readonly List<View> _views = new List<View>();

        public PublicViewGroup(ManagementServer managementServer)
        {
            _managementServer = managementServer ?? throw new ArgumentNullException(nameof(managementServer));
        }

        public PublicViewGroup(PublicViewGroup parent)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
        }

        public Guid Id { get; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public IEnumerable<PublicViewGroup> PublicViewGroups => _groups.ToArray();

        public IEnumerable<View> Views => _views.ToArray();

        public void Create()
        {
            if (_parent != null)
                _parent._groups.Add(this);
            else
                _managementServer.State.PublicViewGroups.Add(this);
        }

        internal void Add(View view) => _views.Add(view);
    }

    public class View
    {
        private readonly PublicViewGroup _parent;

        public View(PublicViewGroup parent, CustomViewItem[] viewItems)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
            ViewItems = viewItems ?? new CustomViewItem[0];
        }

        public string Name { get; set; }

        public string DefinitionXml { get; set; }

        public CustomViewItem[] ViewItems { get; }

        public void Create() => _parent.Add(this);
    }

    public class CustomViewItem
    {
        public CustomViewItem(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        public string DefinitionXml { get; set; }
    }

    public class ViewLayoutGroup
    {
        public ViewLayoutGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IList<ViewLayout> ViewLayouts { get; } = new List<ViewLayout>();
    }

    public class ViewLayout
    {
        public string Name { get; set; }

        public string DefinitionXml { get; set; }

        /// <summary>An n x n grid of equal cells, positions in 1/1000 of the view.</summary>
        internal static ViewLayout Square(int n)
        {
            int size = 1000 / n;
            var items = Enumerable.Range(0, n * n).Select(i => new XElement("viewitem",
                new XElement("position", new XElement("x", i % n * size), new XElement("y", i / n * size)),
                new XElement("size", new XElement("width", size), new XElement("height", size))));
            var name = string.Format(CultureInfo.InvariantCulture, "{0} x {0}", n);
            return new ViewLayout
            {
                Name = name,
                DefinitionXml = new XElement("viewlayout", new XAttribute("id", Guid.NewGuid()), new XElement("name", name), new XElement("viewitems", items)).ToString()
            };
        }
    }
}
