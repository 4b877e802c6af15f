using System;
using VideoOS.Common.Integration.Media;

namespace VideoOS.Common.Integration.Plugins
{
    /// <summary>Marks a media plug-in class with its id; the media pipeline finds plug-ins by it.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PluginAttribute : Attribute
    {
        public PluginAttribute(string id)
        {
            Id = new Guid(id);
        }

        public Guid Id { get; }
    }

    /// <summary>An event a media plug-in raises (event type and the time it happened).</summary>
    public class PluginEventArgs : EventArgs
    {
        public PluginEventArgs(Guid eventTypeId, DateTime time)
        {
            EventTypeId = eventTypeId;
            Time = time;
        }

        public Guid EventTypeId { get; }

        public DateTime Time { get; }
    }

    /// <summary>A media plug-in run by the recorder's media pipeline on each device's frames.</summary>
    public interface IPlugin
    {
        event EventHandler<PluginEventArgs> PluginEvent;

        void SetConfiguration(string xmlConfig);

        void ProcessFrame(IFrame frame);

        /// <summary>Adds metadata to frames that are still buffered before they are stored.</summary>
        void AddMetadataDelayed(IFrame[] frames);

        bool IsEnabled { get; set; }
    }
}

namespace VideoOS.Common.Integration.Media
{
    /// <summary>A video frame in the media pipeline: 8-bit luminance samples, Width x Height.</summary>
    public interface IFrame
    {
        DateTime Timestamp { get; }

        bool IsKeyframe { get; }

        int Width { get; }

        int Height { get; }

        byte[] Data { get; }

        void SetMetadata(FrameMetadata metadata);
    }

    /// <summary>One metadata item attached to a frame (a flag or a block of data).</summary>
    public class FrameMetadata
    {
        public FrameMetadata(Guid id, bool value)
        {
            Id = id;
            Value = value;
        }

        public FrameMetadata(Guid id, byte[] value)
        {
            Id = id;
            Value = value;
        }

        public Guid Id { get; }

        public object Value { get; }
    }
}
