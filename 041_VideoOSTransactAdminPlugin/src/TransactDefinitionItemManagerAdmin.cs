#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.UI;
using VideoOS.Platform.Util;
using VideoOS.Transact.Common;
using VideoOS.Platform.Transact;
using VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactDefinitionDetails;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.Common.AuditLog;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.Licensing;
using VideoOS.Transact.Common.WCF.Client;
using TransactSourceItem = VideoOS.Transact.Common.Configuration.TransactSourceItem;

namespace VideoOS.Transact.AdminPlugin
{
	/// <summary>
	/// Represents a 'Transact Definition' passive item node in the admin tree view
	/// </summary>
	internal class TransactDefinitionItemManagerAdmin : TransactDefinitionItemManager
	{
		/// <summary>
		/// Shared by every delete click; the click handler acts on CurrentItem, so GetContextMenu
		/// must set that first.
		/// </summary>
		private readonly ContextMenuItem _deleteParseConfigContextMenuItem;
		private readonly IAuditLogger _auditLogger;
		private TransactDefinitionTabControlManager _detailUserControlManager;

		/// <summary>
		/// The audit logger is kept for the lifetime of this manager and records every save and
		/// delete of a definition.
		/// </summary>
		public TransactDefinitionItemManagerAdmin(IAuditLogger auditLogger)
		{
			_deleteParseConfigContextMenuItem = new ContextMenuItem { DisplayName = Strings.ContextMenu_Delete };
			_deleteParseConfigContextMenuItem.OnClickEvent += DeleteParseConfigContextMenuItemOnClickEvent;
			TabBehaviour = AdminTabBehaviour.CreateTabPage;
			_auditLogger = auditLogger;
		}

		/// <summary>Some information is shared between the two item managers, the managers are
		/// getting references to each other.
		/// This is what the transact source item property is about.</summary>
		public TransactSourceItemManagerAdmin SourceItemManager { get; set; }

		/// <summary>
		/// Creates a new Transact Definiation item.
		/// </summary>
		/// <param name="parentItem">Server item</param>
		/// <param name="suggestedFQID">Suggested FQID, inherited from server.</param>
		/// <returns>Transact Definition item.</returns>
		public override Item CreateItem(Item parentItem, FQID suggestedFQID)
		{
			// A new definition starts with an empty name; the name is set later through
			// SetItemName.
			var transactDefinitionItem = new TransactDefinitionItem(suggestedFQID, string.Empty);
			
			// CurrentItem is set before FillUserControl, so the detail controls and the save below
			// both work on this new item.
			CurrentItem = transactDefinitionItem;
			FillUserControl(transactDefinitionItem);

			// The new item is persisted right away, so it exists in the configuration even if the
			// user never saves the detail page.
			Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, CurrentItem);
			return CurrentItem;
		}

		/// <summary>
		/// Delete the parse configuration on the current management server (i.e. all XProtect Transact server)
		/// </summary>
		/// <param name="item">item to Delete</param>
		public override void DeleteItem(Item item)
		{
			// A null item is ignored, so the configuration is not touched.
			if (item != null)
			{
				Configuration.Instance.DeleteItemConfiguration(Constants.TransactPluginId, item);
			}
		}

		/// <summary>
		/// Rename the item (if needed).
		/// </summary>
		/// <param name="name">new name of config item</param>
		public override void SetItemName(string name)
		{
			// Saving only on a real change avoids writing the configuration again when the name is
			// unchanged.
			if (CurrentItem != null && CurrentItem.Name != name)
			{
				CurrentItem.Name = name;
				Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, CurrentItem);
			}
		}

		public override UserControl GenerateDetailUserControl()
		{
			return null; // not used
		}

		public override List<DetailedUserControl> GenerateDetailUserControlList()
		{
			// The tab manager is created once and reused until ReleaseUserControl clears it; the
			// event is hooked only on creation, so it is never subscribed twice.
			if (_detailUserControlManager == null)
			{
				_detailUserControlManager = new TransactDefinitionTabControlManager();
				_detailUserControlManager.ConfigurationChangedByUser += _detailUserControlManager_ConfigurationChangedByUser;
			}

			return _detailUserControlManager.DetailedUserControls.Cast<DetailedUserControl>().ToList();
		}

		public override void ReleaseUserControl()
		{
			if (_detailUserControlManager != null)
			{
				_detailUserControlManager.Close();

				// Unsubscribing before dropping the reference stops a closed tab manager from
				// still raising changes on this manager.
				_detailUserControlManager.ConfigurationChangedByUser -= _detailUserControlManager_ConfigurationChangedByUser;

				_detailUserControlManager = null;
			}
		}

		/// <summary>
		/// Fill the user control with information from passed item configuration.
		/// </summary>
		/// <param name="item">Configuration item.</param>
		public override void FillUserControl(Item item)
		{
			// Ensure user is not clicking before control is ready to display
			using (new WaitCursor())
			{
				// Nothing is filled until GenerateDetailUserControlList has created the tab
				// manager; a call before that has no effect.
				if (_detailUserControlManager != null)
				{
					if (item is TransactDefinitionItem definitionItem)
					{
						CurrentItem = definitionItem;

						// clone parse configuration into edit copy
						var definitionItemClone = definitionItem.Clone();

						// Send TransactDefinitionItem, TransactAdminClient, this into Init method in TransactDefinitionTabControlManager
						_detailUserControlManager.Init(definitionItemClone, new TransactAdminClient(EnvironmentManager.Instance.MasterSite.ServerId), this, SourceItemManager);
					}
				}
			}
		}

		/// <summary>
		/// Validates and Saves the current configation
		/// </summary>
		/// <returns>A value if the configuration was valid and stored</returns>
		public override bool ValidateAndSaveUserControl()
		{
			// The tab manager is read here without a null check, so this must only run after
			// GenerateDetailUserControlList.
			var myCurrentItem = CurrentItem as TransactDefinitionItem;

			var item = _detailUserControlManager.TransactDefinitionItem;
			// A missing item counts as valid, so the host does not block leaving the page.
			if (myCurrentItem == null || item == null)
			{
				return true;
			}

			using (new WaitCursor())
			{
				// The edits live in a clone; they reach the stored item only here, so cancelling
				// the page discards them.
				myCurrentItem.CopyConfiguration(item);
				// The tab manager is told about the save before the configuration is written and
				// the audit entry is made.
				_detailUserControlManager.ItemSaved();
				Configuration.Instance.SaveItemConfiguration(Constants.TransactPluginId, myCurrentItem);
				_auditLogger.TransactionDefinitionSaved(myCurrentItem.Name);
			}

			return true;
		}

		public override bool IsContextMenuValid(string command)
		{
			// Hides the host's built-in rename and delete commands; deletion goes only through the
			// custom menu item, which checks for sources that still use the definition.
			return command != "RENAME" && command != "DELETE";
		}

		/// <summary>
		/// Get or edit items in the ItemNode tree view (server side)
		/// </summary>
		/// <param name="item">Item where the context menu was invoked (null for clicks in ItemNode overview section)</param>
		/// <returns>Context menu items</returns>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Part of the base class")]
		public override Collection<ContextMenuItem> GetContextMenu(Item item = null)
		{
			var parseDefinitionItem = item as TransactDefinitionItem;
			if (parseDefinitionItem != null)
			{
				// Remembers the clicked definition, because the delete click handler only sees
				// CurrentItem.
				CurrentItem = parseDefinitionItem;
			}

			Collection<ContextMenuItem> retVal = new Collection<ContextMenuItem>();
            ItemNode itemNode = PluginManager.GetItemNode(TransactKind.TransactDefinition);
			// The delete entry is offered only on a real item, not on the overview, and only when
			// the user's rights allow deleting on this node.
			if (item != null && SecurityAccess.DifferentiatedAdministrationRights.IsDeleteAllowed(itemNode))
			{
				retVal.Add(_deleteParseConfigContextMenuItem);
			}
			
			return retVal;
		}

		private void DeleteParseConfigContextMenuItemOnClickEvent(object sender, EventArgs e)
		{
			if (CurrentItem != null && CurrentItem.FQID != null)
			{
				var parseId = CurrentItem.FQID.ObjectId;
				// Collects every source that points at this definition; if any do, deleting is
				// refused so no source is left with a missing definition.
				var sources = SourceItemManager.GetItems().Cast<TransactSourceItem>().Where(source => source.TransactDefinitionId == parseId).ToList();
				if (sources.Any())
				{
					// Aggregate without a seed is safe here because the list was just checked to
					// be non-empty; the names appear as "A, B, C".
					var sourceNames = sources.Select(source => source.Name).Aggregate((fst, snd) => fst + ", " + snd);
					System.Windows.MessageBox.Show(
						(string.Format((System.Globalization.CultureInfo.CurrentCulture), Strings.TransactDefinitionItemManager_DeleteErrorMessage, sourceNames)),
						Strings.TransactDefinitionItemManager_DeleteErrorCaption,
						MessageBoxButton.OK,
						MessageBoxImage.Hand);
				}
				else
				{
					Configuration.Instance.DeleteItemConfiguration(Constants.TransactPluginId, CurrentItem);
					// The tree view is refreshed after the delete so the removed node disappears.
					EnvironmentManager.Instance.PostMessage(new VideoOS.Platform.Messaging.Message(MessageId.System.ApplicationRefreshTreeViewCommand, TransactKind.TransactDefinition));
				
					_auditLogger.TransactionDefinitionRemoved(CurrentItem.Name);
				}
			}
		}

		private void _detailUserControlManager_ConfigurationChangedByUser(object sender, EventArgs e)
		{
			// Passes changes from the tab controls on to the host, with this manager as sender.
			ConfigurationChangedByUserHandler(this, new EventArgs());
		}

		public override List<ItemManager.ItemSummaryHeader> GetItemSummaryHeaders()
		{
			return new List<ItemManager.ItemSummaryHeader>
			{
				new ItemManager.ItemSummaryHeader
				{
					Name = Strings.ItemSummaryDefinitionName,
					ReadOnly = true,
					Type = typeof(string)
				},
				new ItemManager.ItemSummaryHeader
				{
					Name = Strings.ItemSummaryUsedInSources,
					ReadOnly = true,
					Type = typeof(string)
				}
			};
		}

		public override List<object> GetItemSummary(Item item)
		{
			// Lists the sources that use the given definition, in the order the source manager
			// returns them.
			var usedInSources =
				SourceItemManager.GetItems().Cast<TransactSourceItem>()
					.Where(src => src.TransactDefinitionId == item.FQID.ObjectId)
					.Select(src => src.Name);

			var usedInSourcesSummary = string.Join(", ", usedInSources);

			//Restrict the need for string length for consolidation purpose of Definition and Source names
			if (usedInSourcesSummary.Length > 100)
			{
				// Cuts the joined names to 100 characters plus "...", so a 130-character list
				// shows as 103 characters.
				usedInSourcesSummary = usedInSourcesSummary.Substring(0, 100) + "...";
			}

			return new List<object>
			{
				item.Name,
				usedInSourcesSummary
			};
		}
	}
}
