// The transaction add-on's common library (VideoOS.Transact.Common): the plug-in definition base, the item nodes and
// item managers of transaction sources and definitions, as the admin plug-in (part 041) builds on them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Transact;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.Licensing;

namespace VideoOS.Transact.Common
{
    public static class Constants
    {
        /// <summary>The add-on's plug-in id; its item configurations are stored under it.</summary>
        public static readonly Guid TransactPluginId = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0200");

        /// <summary>The service type under which the transaction server registers its address.</summary>
        public static readonly Guid TransactServiceType = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0210");
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }

    /// <summary>Base of the add-on's plug-in definitions: its id, its item nodes and its licence manager.</summary>
    public abstract class TransactPluginDefinition : PluginDefinition
    {
        private readonly List<ItemNode> _itemNodes = new List<ItemNode>();

        public override Guid Id => Constants.TransactPluginId;

        public override List<ItemNode> ItemNodes => _itemNodes;

        protected LicenseManager LicenseManager { get; private set; }

        public override void Init()
        {
            LicenseManager = new LicenseManager();
        }

        public override void Close()
        {
            _itemNodes.Clear();
        }
    }

    public class TransactSourceItemNode : ItemNode
    {
        public TransactSourceItemNode(ItemManager itemManager, string nodeName, string nodesName)
            : base(TransactKind.TransactSource, Guid.Empty, nodeName, null, nodesName, null, Category.ServerConfig, true, ItemsAllowed.Many, itemManager, null) { }

        public string PropertyHeading { get; set; }
    }

    public class TransactDefinitionItemNode : ItemNode
    {
        public TransactDefinitionItemNode(ItemManager itemManager, string nodeName, string nodesName)
            : base(TransactKind.TransactDefinition, Guid.Empty, nodeName, null, nodesName, null, Category.ServerConfig, true, ItemsAllowed.Many, itemManager, null) { }

        public string PropertyHeading { get; set; }
    }

    public interface ITransactSourceItemManager
    {
        List<Item> GetItems();
        bool IsNameUnique(string name);
        bool IsNewNameUnique(string name, Guid id);
    }

    public interface ITransactDefinitionItemManager
    {
        List<Item> GetItems();
        bool IsNameUnique(string name);
        bool IsNewNameUnique(string name, Guid id);
        ICollection<string> FindDuplicatedEventNamesInOtherDefinitions(Guid definitionId, IEnumerable<string> eventNames);
    }

    /// <summary>Keeps the transaction sources in the plug-in's item configuration; each is marked licensed or not.</summary>
    public abstract class TransactSourceItemManager : ItemManager, ITransactSourceItemManager
    {
        protected TransactSourceItemManager(LicenseManager licenseManager)
        {
            LicenseManager = licenseManager;
        }

        protected LicenseManager LicenseManager { get; }

        public override List<Item> GetItems()
        {
            var items = Platform.Configuration.Instance.GetItemConfigurations(Constants.TransactPluginId, null, TransactKind.TransactSource)
                .Select(i => (Item)new TransactSourceItem(i)).ToList();
            foreach (TransactSourceItem item in items) LicenseManager.ApplyLicense(item);
            return items;
        }

        public override List<Item> GetItems(Item parentItem) => GetItems();

        public override Item GetItem(FQID fqid) => GetItems().FirstOrDefault(i => i.FQID.ObjectId == fqid.ObjectId);

        public bool IsNameUnique(string name) => IsNewNameUnique(name, Guid.Empty);

        /// <summary>Names are compared without regard to case; the item with the given id may keep its own name.</summary>
        public bool IsNewNameUnique(string name, Guid id) =>
            !GetItems().Any(i => i.FQID.ObjectId != id && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Keeps the transaction definitions in the plug-in's item configuration.</summary>
    public abstract class TransactDefinitionItemManager : ItemManager, ITransactDefinitionItemManager
    {
        public override List<Item> GetItems() =>
            Platform.Configuration.Instance.GetItemConfigurations(Constants.TransactPluginId, null, TransactKind.TransactDefinition)
                .Select(i => (Item)new TransactDefinitionItem(i)).ToList();

        public override List<Item> GetItems(Item parentItem) => GetItems();

        public override Item GetItem(FQID fqid) => GetItems().FirstOrDefault(i => i.FQID.ObjectId == fqid.ObjectId);

        public bool IsNameUnique(string name) => IsNewNameUnique(name, Guid.Empty);

        public bool IsNewNameUnique(string name, Guid id) =>
            !GetItems().Any(i => i.FQID.ObjectId != id && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The given event names that another definition already raises (event names are global to the event server).</summary>
        public ICollection<string> FindDuplicatedEventNamesInOtherDefinitions(Guid definitionId, IEnumerable<string> eventNames)
        {
            var used = new HashSet<string>(GetItems().Cast<TransactDefinitionItem>().Where(d => d.FQID.ObjectId != definitionId)
                .SelectMany(d => d.EventRules).Select(r => r.Name), StringComparer.OrdinalIgnoreCase);
            return eventNames.Where(used.Contains).Distinct().ToList();
        }
    }
}
