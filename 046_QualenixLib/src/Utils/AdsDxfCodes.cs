namespace QualenixLib.Utils
{
    /// <summary>
    ///         Defines int conatins values that individualize and heping identify the kind of data
    ///         stored in a result buffer node.
    ///         <p>
    ///         The following constants define the result buffer DXF group codes that
    ///         represent "simple" types, that is, types that are known and can be
    ///         determined by AutoLISP and ObjectARX applications. For other DXF codes,
    ///         see DxfCode.
    ///         </p>
    ///         <p>
    ///         The following enumerators are explained within the context of ObjectARX
    ///         functions that take and return result buffers, such as acdbEntGet and
    ///         acdbEntMod, and by extension, their AutoLISP equivalents entget and
    ///         entmod.
    ///         </p>
    ///         <p>
    ///         As an added bonus, throughout the descriptions below, there are
    ///         relationships between DXF and DWG, AutoLISP, and the dialog control
    ///         language (DCL). See the Data Models associated with DXF code values. To
    ///         access the Data Models, click the assocaiated value.
    ///         </p>
    /// </summary>
    public static class AdsDxfCodes
    {
        // This group code value means that the result value is
        // NULL.
        public const int RTNONE = 5000;

        // This group code value means that the result value is
        // a real number.
        public const int RTREAL = 5001;

        // This group code value indicates that the value is a
        // 2D point. The "z" coordinate of the point is omitted,
        // but the format is the same as standard 2D point
        // values.
        public const int RTPOINT = 5002;

        // This group code value indicates that the value is a
        // short integer.
        public const int RTSHORT = 5003;

        // This group code value indicates that the value is an
        // angle.
        public const int RTANG = 5004;

        // This group code value means that the value is a string.
        public const int RTSTR = 5005;

        // This group code value means that the value is an
        // entity name.
        public const int RTENAME = 5006;

        // This group code value indicates that the value is a
        // resulting pickset.
        public const int RTPICKS = 5007;

        // This group code value indicates that the value is an
        // integer.
        public const int RTORINT = 5008;

        // This group code value means that the value is a 3D
        // point.
        public const int RT3DPOINT = 5009;

        // This group code value means that the value is a
        // long integer.
        public const int RTLONG = 5010;

        // This group code value means that the value is an
        // empty argument.
        public const int RTVOID = 5014;

        // This group code value marks the beginning of a list.
        public const int RTLB = 5016;

        // This group code value marks the end of a list.
        public const int RTLE = 5017;

        // This group code value is used in dotted lists.
        // For Example:
        // Because a dotted value is not really a list as such, it
        // is probably easiest to handle it as three nodes that
        // form a dotted list: RTLB followed by RTDOTE followed by
        // RTLE. This makes the idea of a dotted list a bit more
        // concrete.
        public const int RTDOTE = 5018;

        // This group code value indicates that the value is
        // empty.
        public const int RTNIL = 5019;

        // This group code value indicates that the value is a
        // DXF 0.
        public const int RTDXF0 = 5020;

        // This group code value means that the value is "true".
        public const int RTT = 5021;

        // This group code value indicates that the value is a
        // DXF result buffer.
        public const int RTRESBUF = 5023;

        // This group code value indicates that the value is a
        // modeless dialog.
        public const int RTMODELESS = 5027;

        // This group code value indicates that the value is a
        // Query Save data type.
        public const int RTQSBINARY = 5049;
    }
}
