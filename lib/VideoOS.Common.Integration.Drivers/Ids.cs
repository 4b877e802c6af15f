using System;

namespace VideoOS.Common.Integration.Definition
{
    /// <summary>Ids of the metadata the recorder stores with frames.</summary>
    public static class GlobalIDs
    {
        /// <summary>Flag: the frame lies inside a motion sequence.</summary>
        public static readonly Guid MotionSequenceGuid = new Guid("08cf8a3b-8cd3-48d2-979c-ea2ec58fd70e");

        /// <summary>Motion level grid of the frame.</summary>
        public static readonly Guid MotionLevelGuid = new Guid("c23800a4-451b-44b5-9b88-37404cbfba9f");
    }

    /// <summary>Event types the recorder itself defines.</summary>
    public static class BuiltInEventTypes
    {
        public static class EventIDs
        {
            public static readonly Guid MotionStarted = new Guid("d9b666cf-ca14-4bad-a9f3-06e7ba233a8a");

            public static readonly Guid MotionStopped = new Guid("bd6a37e7-74c6-45fe-a9ef-54e98bd64737");
        }
    }
}

namespace VideoOS.Common.Integration.Drivers
{
    /// <summary>The log of one device, handed to drivers and media plug-ins by the recorder.</summary>
    public interface IDeviceLog
    {
        void LogInfo(string text);

        void LogError(string text);
    }
}
