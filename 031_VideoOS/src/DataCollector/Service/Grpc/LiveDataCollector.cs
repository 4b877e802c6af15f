using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Grpc.Core.Utils;
using System;

namespace VideoOS.DataCollector.Service.Grpc
{
    /// <summary>Enum of Performance Counter Category Type.</summary>
    public enum PerformanceCounterCategoryType {

        /// <summary>A SingleInstance.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("SINGLE_INSTANCE")] SingleInstance = 0,

        /// <summary>A MultiInstance.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("MULTI_INSTANCE")] MultiInstance = 1,

        /// <summary>A Unknown.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("UNKNOWN")] Unknown = -1,
    }

    /// <summary>Enum of Performance Counter Types.</summary>
    public enum PerformanceCounterType {

        /// <summary>A NumberOfItemsHex32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("NUMBER_OF_ITEMS_HEX32")] NumberOfItemsHex32 = 0,

        /// <summary>A NumberOfItemsHex64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("NUMBER_OF_ITEMS_HEX64")] NumberOfItemsHex64 = 256,

        /// <summary>A NumberOfItems32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("NUMBER_OF_ITEMS_32")] NumberOfItems32 = 65536,

        /// <summary>A NumberOfItems64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("NUMBER_OF_ITEMS_64")] NumberOfItems64 = 65792,

        /// <summary>A CounterDelta32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_DELTA_32")] CounterDelta32 = 4195328,

        /// <summary>A CounterDelta64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_DELTA_64")] CounterDelta64 = 4195584,

        /// <summary>A SampleCounter.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("SAMPLE_COUNTER")] SampleCounter = 4260864,

        /// <summary>A CountPerTimeInterval32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNT_PER_TIME_INTERVAL_32")] CountPerTimeInterval32 = 4523008,

        /// <summary>A CountPerTimeInterval64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNT_PER_TIME_INTERVAL_64")] CountPerTimeInterval64 = 4523264,

        /// <summary>A RateOfCountsPerSecond32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("RATE_OF_COUNTS_PER_SECOND_32")] RateOfCountsPerSecond32 = 272696320,

        /// <summary>A RateOfCountsPerSecond64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("RATE_OF_COUNTS_PER_SECOND_64")] RateOfCountsPerSecond64 = 272696576,

        /// <summary>A RawFraction.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("RAW_FRACTION")] RawFraction = 537003008,

        /// <summary>A CounterTimer.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_TIMER")] CounterTimer = 541132032,

        /// <summary>A Timer100Ns.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("TIMER_100_NS")] Timer100Ns = 542180608,

        /// <summary>A SampleFraction.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("SAMPLE_FRACTION")] SampleFraction = 549585920,

        /// <summary>A CounterTimerInverse.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_TIMER_INVERSE")] CounterTimerInverse = 557909248,

        /// <summary>A Timer100NsInverse.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("TIMER_100_NS_INVERSE")] Timer100NsInverse = 558957824,

        /// <summary>A CounterMultiTimer.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_MULTI_TIMER")] CounterMultiTimer = 574686464,

        /// <summary>A CounterMultiTimer100Ns.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_MULTI_TIMER_100_NS")] CounterMultiTimer100Ns = 575735040,

        /// <summary>A CounterMultiTimerInverse.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_MULTI_TIMER_INVERSE")] CounterMultiTimerInverse = 591463680,

        /// <summary>A CounterMultiTimer100NsInverse.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_MULTI_TIMER_100_NS_INVERSE")] CounterMultiTimer100NsInverse = 592512256,

        /// <summary>A AverageTimer32.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("AVERAGE_TIMER_32")] AverageTimer32 = 805438464,

        /// <summary>A ElapsedTime.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("ELAPSED_TIME")] ElapsedTime = 807666944,

        /// <summary>A AverageCount64.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("AVERAGE_COUNT_64")] AverageCount64 = 1073874176,

        /// <summary>A SampleBase.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("SAMPLE_BASE")] SampleBase = 1073939457,

        /// <summary>A AverageBase.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("AVERAGE_BASE")] AverageBase = 1073939458,

        /// <summary>A RawBase.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("RAW_BASE")] RawBase = 1073939459,

        /// <summary>A CounterMultiBase.</summary>
        [global::Google.Protobuf.Reflection.OriginalName("COUNTER_MULTI_BASE")] CounterMultiBase = 1107494144,
    }
}
