/*
 * Helpers for OdResBuf linked lists and for the type codes around them. AppendPair grows a chain
 * one node at a time. Assoc finds the first node carrying a given code and returns its value as a
 * boxed object, chosen by the code's DXF type. DxfToAcadType turns a DXF group code into an ADS
 * result type, and AcadTypeToQualenixType turns such a type into an OdResBuf.ValueType. Both
 * mappers throw on codes they do not list.
 */
using System;
using Teigha.TD;

namespace QualenixLib.Utils
{
    public static class QualenixResBuf
    {
        /// <summary>
        /// Links a new node with the given code after pCurr and returns that node, so a caller can
        /// keep the return value as the new tail: rb = AppendPair(rb, 8); rb = AppendPair(rb, 10)
        /// builds a two-node tail. pCurr must not be null.
        /// </summary>
        public static OdResBuf AppendPair(OdResBuf pCurr, int code)
        {
            OdResBuf rb = OdResBuf.newRb(code);
            pCurr.setNext(rb);
            return pCurr.next();
        }

        /// <summary>
        /// Scans an OdResBuf chain to the link containing the input Dxf code  
        /// </summary>
        public static object Assoc(int codice, OdResBuf resbuf)
        {
            //scan using the input Dxf code
            while (resbuf != null && resbuf.restype() != codice)
                resbuf = resbuf.next();

            //if there's not a link with the input code return null
            if (resbuf == null)
                return null;

            // Only the first node with the code is used, and later duplicates are ignored. The
            // reader is picked from the DXF type of the code, through _getType, not from any type
            // stored on the node.
            object res;
            switch (OdDxfCode._getType(resbuf.restype()))
            {
                case OdDxfCode.Type.Name:
                case OdDxfCode.Type.String:
                case OdDxfCode.Type.LayerName:
                    res = resbuf.getString();
                    break;

                case OdDxfCode.Type.Bool:
                    res = resbuf.getBool();
                    break;

                // Each integer width is boxed as whatever its own getter returns, so callers must
                // unbox with that exact type rather than a common int.
                case OdDxfCode.Type.Integer8:
                    res = resbuf.getInt8();
                    break;

                case OdDxfCode.Type.Integer16:
                    res = resbuf.getInt16();
                    break;

                case OdDxfCode.Type.Integer32:
                    res = resbuf.getInt32();
                    break;

                case OdDxfCode.Type.Double:
                    res = resbuf.getDouble();
                    break;

                // Angles come back as the raw double with no unit conversion, the same as plain
                // doubles.
                case OdDxfCode.Type.Angle:
                    res = resbuf.getDouble();
                    break;

                case OdDxfCode.Type.Point:
                    res = resbuf.getPoint3d();
                    break;

                case OdDxfCode.Type.BinaryChunk:
                    res = resbuf.getBinaryChunk();
                    break;

                // Every handle and object-id kind is returned as a handle value, not as an object
                // id.
                case OdDxfCode.Type.Handle:
                case OdDxfCode.Type.ObjectId:
                case OdDxfCode.Type.SoftPointerId:
                case OdDxfCode.Type.HardPointerId:
                case OdDxfCode.Type.SoftOwnershipId:
                case OdDxfCode.Type.HardOwnershipId:
                    res = resbuf.getHandle();
                    break;

                // Types without a case give null, just as a missing code does, so callers get null
                // for both.
                default:
                    res = null;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Converts Dxf types to Acad ones
        /// </summary>
        /// <seealso cref="http://www.autodesk.com/techpubs/autocad/acadr14/dxf/group_codes_value_types_and_xdata_sizes_xdxf_.htm"/>
        public static int DxfToAcadType(int rtype)
        {
            // Codes already inside the ADS range RTREAL..RTLONG pass through unchanged and are
            // never read as group codes; this test runs before all the group-code ranges below.
            if (rtype >= AdsDxfCodes.RTREAL && rtype <= AdsDxfCodes.RTLONG)
                return rtype;

            // The ranges are checked in order and the first match wins. For example, 8 falls in
            // 6..9 and becomes RTSTR, 40 falls in 38..59 and becomes RTREAL, and 1040 falls in
            // 1010..1059 and also becomes RTREAL. Codes in the gaps, such as 18..37, 80..89,
            // 150..169, 180..209, 240..269 and 480..998, and anything above 1071, reach the final
            // throw; e.g. 20 throws. The 999 test matches only 999.
            if (rtype == -4 || rtype == AdsDxfCodes.RTDXF0)
                rtype = AdsDxfCodes.RTSTR;
            else if (rtype == -3)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype == -2 || rtype == -1)
                rtype = AdsDxfCodes.RTENAME;  // Hard/SoftPointerId
            else if (rtype >= 0 && rtype <= 5)
                rtype = AdsDxfCodes.RTSTR; // String.
            else if (rtype >= 6 && rtype <= 9)
                rtype = AdsDxfCodes.RTSTR; // String.
            else if (rtype >= 10 && rtype <= 17)
                rtype = AdsDxfCodes.RT3DPOINT;
            else if (rtype >= 38 && rtype <= 59)
                rtype = AdsDxfCodes.RTREAL; // Real... adjTolerance
            else if (rtype >= 60 && rtype <= 79)
                rtype = AdsDxfCodes.RTSHORT; // int16... chamferedge flag
            else if (rtype >= 90 && rtype <= 99)
                rtype = AdsDxfCodes.RTLONG;
            else if (rtype == 100 || rtype == 102)
                rtype = AdsDxfCodes.RTSTR; // name
            else if (rtype == 105)
                rtype = AdsDxfCodes.RTSTR; // string/id
            else if (rtype >= 110 && rtype <= 139)
                rtype = AdsDxfCodes.RTREAL;
            else if (rtype >= 140 && rtype <= 149)
                rtype = AdsDxfCodes.RTREAL;
            else if (rtype >= 170 && rtype <= 179)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 210 && rtype <= 219)
                rtype = AdsDxfCodes.RT3DPOINT;
            else if (rtype >= 220 && rtype <= 239)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 270 && rtype <= 289)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 290 && rtype <= 299)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 300 && rtype <= 309)
                rtype = AdsDxfCodes.RTSTR; // name
            else if (rtype >= 310 && rtype <= 319)
                rtype = 5049; // BinaryChunk
            else if (rtype >= 320 && rtype <= 369)
                rtype = AdsDxfCodes.RTENAME; // Handle
            else if (rtype >= 370 && rtype <= 389)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 390 && rtype <= 399)
                rtype = AdsDxfCodes.RTENAME; // Soft/HardPointerId
            else if (rtype >= 400 && rtype <= 409)
                rtype = AdsDxfCodes.RTSHORT;
            else if (rtype >= 410 && rtype <= 419)
                rtype = AdsDxfCodes.RTSTR; // name
            else if (rtype >= 420 && rtype <= 429)
                rtype = AdsDxfCodes.RTLONG; // int32
            else if (rtype >= 430 && rtype <= 439)
                rtype = AdsDxfCodes.RTSTR; // string/name
            else if (rtype >= 440 && rtype <= 449)
                rtype = AdsDxfCodes.RTLONG; // int
            else if (rtype >= 450 && rtype <= 459)
                rtype = AdsDxfCodes.RTLONG;
            else if (rtype >= 460 && rtype <= 469)
                rtype = AdsDxfCodes.RTREAL; // Real
            else if (rtype >= 470 && rtype <= 479)
                rtype = AdsDxfCodes.RTSTR; // name
            else if (rtype >= 999 && rtype <= 999)
                rtype = AdsDxfCodes.RTSTR; // comment
            else if (rtype >= 1000 && rtype <= 1009)
                rtype = AdsDxfCodes.RTSTR; // string
            else if (rtype >= 1010 && rtype <= 1059)
                rtype = AdsDxfCodes.RTREAL; // Real
            else if (rtype >= 1060 && rtype <= 1070)
                rtype = AdsDxfCodes.RTSHORT; // int16... odt_UInt16 & odt_Int16
            else if (rtype == 1071)
                rtype = AdsDxfCodes.RTLONG; // int32
            else
                throw new Exception($"Flib/DxfToType: type {rtype} unknown");
            // Every path that reaches this return has replaced the group code with an ADS constant
            // or the literal 5049.
            return rtype;
        }

        /// <summary>
        /// Converts Acad types to Qualenix ones
        /// </summary>
        public static OdResBuf.ValueType? AcadTypeToQualenixType(int acadtype)
        {
            // Starts as null so that any code left without an assignment reaches the throw below.
            // Once the method returns, the nullable result always has a value.
            OdResBuf.ValueType? odatype = null;
            switch (acadtype)
            {
                case AdsDxfCodes.RTNONE:
                    odatype = OdResBuf.ValueType.kRtNone;
                    break;
                case AdsDxfCodes.RTREAL:
                    odatype = OdResBuf.ValueType.kRtDouble;
                    break;
                case AdsDxfCodes.RTPOINT:
                    odatype = OdResBuf.ValueType.kRtPoint2d;
                    break;
                case AdsDxfCodes.RTSHORT:
                    odatype = OdResBuf.ValueType.kRtInt16;
                    break;
                case AdsDxfCodes.RTANG:
                    odatype = OdResBuf.ValueType.kRtAngle;
                    break;
                case AdsDxfCodes.RTSTR:
                    odatype = OdResBuf.ValueType.kRtString;
                    break;
                case AdsDxfCodes.RTENAME:
                    odatype = OdResBuf.ValueType.kRtEntName;
                    break;
                case AdsDxfCodes.RTPICKS:
                    odatype = OdResBuf.ValueType.kRtPickSet;
                    break;
                case AdsDxfCodes.RTORINT:
                    odatype = OdResBuf.ValueType.kRtOrient;
                    break;
                case AdsDxfCodes.RT3DPOINT:
                    odatype = OdResBuf.ValueType.kRtPoint3d;
                    break;
                case AdsDxfCodes.RTLONG:
                    odatype = OdResBuf.ValueType.kRtInt32;
                    break;
                case AdsDxfCodes.RTVOID:
                    odatype = OdResBuf.ValueType.kRtVoid;
                    break;
                case AdsDxfCodes.RTLB:
                    odatype = OdResBuf.ValueType.kRtListBeg;
                    break;
                case AdsDxfCodes.RTLE:
                    odatype = OdResBuf.ValueType.kRtListEnd;
                    break;
                case AdsDxfCodes.RTDOTE:
                    odatype = OdResBuf.ValueType.kRtDote;
                    break;
                case AdsDxfCodes.RTNIL:
                    odatype = OdResBuf.ValueType.kRtNil;
                    break;
                case AdsDxfCodes.RTDXF0:
                    odatype = OdResBuf.ValueType.kRtDxf0;
                    break;
                case AdsDxfCodes.RTT:
                    odatype = OdResBuf.ValueType.kRtT;
                    break;
                case AdsDxfCodes.RTRESBUF:
                    odatype = OdResBuf.ValueType.kRtResBuf;
                    break;
                // These cases assign nothing, so they throw exactly as unlisted codes do.
                case 5024:
                    break;

                case 5025:
                    break;

                case 5026:
                    break;

                case AdsDxfCodes.RTMODELESS:
                    break;
            }

            // The exception carries the numeric type that had no mapping.
            if (!odatype.HasValue)
                throw new Exception($"Flib/DxfToType: value type {acadtype} unknown");

            return odatype;
        }
    }
}
