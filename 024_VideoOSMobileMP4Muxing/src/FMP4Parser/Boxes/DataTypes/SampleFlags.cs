/*
 * Wraps a 32-bit sample flags word in the mutable Value field and exposes its bit fields as typed
 * properties. Each field is described three ways: its lowest bit position, its unshifted mask and
 * its mask shifted into place. Getters shift Value right by the offset and apply the unshifted
 * mask, while setters clear the shifted mask and then OR in the new value shifted left.
 * FromNullableUint builds an instance from an optional raw word.
 */
using System;
using System.Runtime.CompilerServices;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.DataTypes
{
    /// <summary>
    /// Flags that describes sample dependency.
    /// </summary>
    /// <remarks>
    /// ISO/IEC 14496-12:2015 P73
    /// </remarks>
    public class SampleFlags
    {
        /// <summary>
        /// Lowest bit of each field within the word; for example SampleDependsOn occupies bits 24
        /// and 25.
        /// </summary>
        public enum FieldsOffsets
        {
            WholeInt = 32,
            Reserved = 28,
            IsLeading = 26,
            SampleDependsOn = 24,
            SampleIsDependedOn = 22,
            SampleHasRedundancy = 20,
            SamplePadding = 17,
            IsNotSyncSample = 16,
            SampleDegradationPriority = 0
        }

        /// <summary>
        /// Unshifted masks, applied in GetValue after Value has been shifted down to bit 0.
        /// </summary>
        public enum FieldsBaseMasks
        {
            Reserved = 0xf,
            IsLeading = 0x3,
            SampleDependsOn = 0x3,
            SampleIsDependedOn = 0x3,
            SampleHasRedundancy = 0x3,
            SamplePadding = 0x7,
            IsNotSyncSample = 0x1,
            SampleDegradationPriority = 0xff
        }

        /// <summary>
        /// Masks shifted into place, used by SetValue to clear one field; Reserved (0xF &lt;&lt;
        /// 28) includes bit 31, so as an int it is negative and only its uint cast gives the
        /// intended bit pattern.
        /// </summary>
        public enum FieldsMasks
        {
            Reserved = (int) FieldsBaseMasks.Reserved << (int) FieldsOffsets.Reserved, //0x0F << 28,
            IsLeading = (int) FieldsBaseMasks.IsLeading << (int) FieldsOffsets.IsLeading, //0x03 << 26,
            SampleDependsOn = (int) FieldsBaseMasks.SampleDependsOn << (int) FieldsOffsets.SampleDependsOn, //0x03 << 24,
            SampleIsDependedOn = (int) FieldsBaseMasks.SampleIsDependedOn << (int) FieldsOffsets.SampleIsDependedOn, //0x03 << 22,
            SampleHasRedundancy = (int) FieldsBaseMasks.SampleHasRedundancy << (int) FieldsOffsets.SampleHasRedundancy, //0x03 << 20,
            SamplePadding = (int) FieldsBaseMasks.SamplePadding << (int) FieldsOffsets.SamplePadding, //0x07 << 17,
            IsNotSyncSample = (int) FieldsBaseMasks.IsNotSyncSample << (int) FieldsOffsets.IsNotSyncSample, //0x01 << 16,
            SampleDegradationPriority = (int) FieldsBaseMasks.SampleDegradationPriority << (int) FieldsOffsets.SampleDegradationPriority // 0xFF
        }

        public enum FieldsSizes
        {
            Reserved = 4,
            IsLeading = 2,
            SampleDependsOn = 2,
            SampleIsDependedOn = 2,
            SampleHasRedundancy = 2,
            SamplePadding = 3,
            IsNotSyncSample = 1,
            SampleDegradationPriority = 16
        }

        public enum IsLeading : int
        {
            Unknown = 0,
            LeadingWithDependency = 1,
            NotLeading = 2,
            Leading = 3
        }
        public enum SampleDependsOn : int
        {
            Unknown = 0,
            DependOnOthers = 1,
            Independent = 2,
            Reserved = 3
        }
        public enum SampleIsDependedOn : int
        {
            Unknown = 0,
            OthersDependOnThis = 1,
            NoOtherDependsOnThis = 2,
            Reserved = 3
        }
        public enum SampleHasRedundancy : int
        {
            Unknown = 0,
            RedundantCoding = 1,
            NoRedundantCoding = 2,
            Reserved = 3
        }

        /// <summary>
        /// Raw flags word; every property reads and writes bits of this field directly, so
        /// assigning Value replaces all flags at once.
        /// </summary>
        public uint Value;

        public IsLeading IsLeadingFlag
        {
            get => (IsLeading) GetValue(FieldsOffsets.IsLeading, FieldsBaseMasks.IsLeading);
            set => SetValue((uint) value, FieldsOffsets.IsLeading, FieldsMasks.IsLeading);
        }

        public SampleDependsOn SampleDependsOnFlag
        {
            // Example: Value 0x02000000 shifted right 24 gives 2, and 2 & 0x3 = 2, which reads as
            // Independent.
            get => (SampleDependsOn) GetValue(FieldsOffsets.SampleDependsOn, FieldsBaseMasks.IsLeading);
            set => SetValue((uint) value, FieldsOffsets.SampleDependsOn, FieldsMasks.SampleDependsOn);
        }

        public SampleIsDependedOn SampleIsDependedOnFlag
        {
            get => (SampleIsDependedOn) GetValue(FieldsOffsets.SampleIsDependedOn, FieldsBaseMasks.IsLeading);
            set => SetValue((uint) value, FieldsOffsets.SampleIsDependedOn, FieldsMasks.SampleIsDependedOn);
        }

        public SampleHasRedundancy SampleHasRedundancyFlag
        {
            get => (SampleHasRedundancy) GetValue(FieldsOffsets.SampleHasRedundancy, FieldsBaseMasks.IsLeading);
            set => SetValue((uint) value, FieldsOffsets.SampleHasRedundancy, FieldsMasks.SampleHasRedundancy);
        }

        public bool IsNotSyncSample
        {
            // Bit 16; setting true clears 0x10000 and then ORs in 1 << 16.
            get => Convert.ToBoolean(GetValue(FieldsOffsets.IsNotSyncSample, FieldsBaseMasks.IsNotSyncSample));
            set => SetValue(Convert.ToUInt32(value), FieldsOffsets.IsNotSyncSample, FieldsMasks.IsNotSyncSample);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private uint GetValue(FieldsOffsets offset, FieldsBaseMasks baseMask)
        {
            return (Value >> (int) offset) & (uint) baseMask;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SetValue(uint value, FieldsOffsets offset, FieldsMasks mask)
        {
            // The field must be cleared first, because OR alone cannot turn a 1 bit back to 0, for
            // example when lowering a field from 3 to 1.
            Value &= ~(uint) mask;
            // The value is not masked here, so it must fit the field width; any extra bits would
            // be ORed into the higher fields.
            Value |= value << (int) offset;
        }

        public static SampleFlags FromNullableUint(uint? value)
        {
            // A missing word gives a null instance, not an instance with zero flags.
            if (!value.HasValue)
                return null;
            return new SampleFlags() {Value = value.Value};
        }
    }
}
