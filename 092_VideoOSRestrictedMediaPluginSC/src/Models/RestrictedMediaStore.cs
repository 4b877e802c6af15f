/*
 * Keeps restrictions as configuration items of the host platform, of kind RestrictionKind under
 * the plug-in's id. Save flattens a model into string properties: the flag and the times use the
 * invariant culture, the times use the round-trip "o" format, and the cameras are their ids joined
 * by ";". ToModel parses these back and looks each camera's name up again. GetCameras lists the
 * host's camera items and leaves out folders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VideoOS.Platform;

namespace VideoOS.RestrictedMedia.Plugin.SC.Models
{
    /// <summary>
    /// The restrictions as the system keeps them, reached through the host's configuration: one
    /// item of kind RestrictionKind per restriction, under the plug-in's id; the cameras are the
    /// host's camera items.
    /// </summary>
    public class RestrictedMediaStore
    {
        internal static readonly Guid RestrictionKind = new Guid("b6a1f0d2-7c44-4e0b-a9d3-2f5e8c1b7a61");

        public List<DeviceModel> GetCameras()
        {
            // FolderType.No keeps the camera items themselves and drops folder items of the camera
            // kind.
            return Configuration.Instance.GetItemsByKind(Kind.Camera)
                .Where(i => i.FQID.FolderType == FolderType.No)
                .Select(i => new DeviceModel { Id = i.FQID.ObjectId, Name = i.Name })
                .ToList();
        }

        public List<RestrictedMediaModel> GetRestrictions()
        {
            return Configuration.Instance.GetItemConfigurations(RestrictedMediaPluginDefinition.RestrictedMediaPluginId, null, RestrictionKind)
                .Select(ToModel)
                .ToList();
        }

        public void Save(RestrictedMediaModel model)
        {
            var item = ToItem(model);
            item.Properties["Live"] = model.IsLive.ToString(CultureInfo.InvariantCulture);
            // The "o" format, together with RoundtripKind in ToModel, keeps each time's
            // DateTimeKind, so a UTC time still reads back as UTC.
            item.Properties["StartTime"] = model.StartTime.ToString("o", CultureInfo.InvariantCulture);
            item.Properties["EndTime"] = model.EndTime.ToString("o", CultureInfo.InvariantCulture);
            item.Properties["CreatedAt"] = model.CreatedAt.ToString("o", CultureInfo.InvariantCulture);
            // For example, two cameras give "id1;id2"; an empty list gives an empty string, which
            // ToModel reads back as no cameras because empty entries are removed.
            item.Properties["Cameras"] = string.Join(";", model.Cameras.Select(c => c.Id));
            Configuration.Instance.SaveItemConfiguration(RestrictedMediaPluginDefinition.RestrictedMediaPluginId, item);
        }

        public void Remove(RestrictedMediaModel model)
        {
            Configuration.Instance.DeleteItemConfiguration(RestrictedMediaPluginDefinition.RestrictedMediaPluginId, ToItem(model));
        }

        /// <summary>
        /// Only the identity and the headline are set here; Save adds the properties, and Remove
        /// passes the item as it is.
        /// </summary>
        private static Item ToItem(RestrictedMediaModel model) =>
            new Item(new FQID(new ServerId(), Guid.Empty, model.Id, FolderType.No, RestrictionKind), model.Headline);

        private static RestrictedMediaModel ToModel(Item item)
        {
            // DateTime.Parse throws on malformed text, and the exception makes the whole
            // GetRestrictions call fail.
            DateTime Time(string key) => DateTime.Parse(item.Properties[key], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // A stored camera id that GetItem cannot find still becomes a DeviceModel, with a null
            // Name.
            return new RestrictedMediaModel
            {
                Id = item.FQID.ObjectId,
                Headline = item.Name,
                IsLive = bool.Parse(item.Properties["Live"]),
                StartTime = Time("StartTime"),
                EndTime = Time("EndTime"),
                CreatedAt = Time("CreatedAt"),
                Cameras = item.Properties["Cameras"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(id => new Guid(id))
                    .Select(id => new DeviceModel { Id = id, Name = Configuration.Instance.GetItem(id, Kind.Camera)?.Name })
                    .ToList()
            };
        }
    }
}
