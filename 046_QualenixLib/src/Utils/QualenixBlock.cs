/*
 * Reads and writes block-reference data. GetBlockName resolves an entity's block definition name
 * through Qualenix.GetSymbolName. SetAttributes opens a block reference for write, walks its
 * attribute iterator and replaces the text of each attribute whose tag matches a dictionary key,
 * ignoring case. Entities that are not block references give an empty name or zero attributes set.
 */
using System;
using System.Collections.Generic;
using Teigha.Core;
using Teigha.TD;

namespace QualenixLib.Utils
{
    public static class QualenixBlock
    {
        public static string GetBlockName(OdDbEntity ent)
        {
            if (ent == null)
                throw new ArgumentNullException("ent");

            OdDbBlockReference blkRef = OdDbBlockReference.cast(ent);

            if (blkRef == null)
                return string.Empty;

            return Qualenix.GetSymbolName(blkRef.blockTableRecord());
        }

        /// <summary>
        /// This is a linear scan comparing upper-cased keys. If two keys differ only in case, the
        /// first one enumerated wins; attValue stays empty when nothing matches.
        /// </summary>
        private static bool TryGetValueNonSensitive(Dictionary<string, string> attributes, string key, out string attValue)
        {
            attValue = "";

            foreach (var attributeKey in attributes.Keys)
            {
                if (attributeKey.ToUpper().Equals(key.ToUpper()))
                    return attributes.TryGetValue(attributeKey, out attValue);
            }

            return false;
        }

        /// <summary>
        /// Returns how many attributes had their text replaced. A null or empty dictionary returns
        /// 0 without opening the object.
        /// </summary>
        public static int SetAttributes(OdDbObjectId blkId, Dictionary<string, string> attributes)
        {
            int attsSetted = 0;

            if (attributes == null || attributes.Keys.Count <= 0)
                return attsSetted;

            using (OdDbEntity blkEnt = (OdDbEntity)blkId.openObject(OpenMode.kForWrite))
            {
                OdDbBlockReference blkRef = OdDbBlockReference.cast(blkEnt);

                if (null == blkRef)
                    return attsSetted;

                OdDbObjectIterator itAttrs = blkRef.attributeIterator();
                if (itAttrs == null) return attsSetted;

                //set the attribute values through the iterator
                while (!itAttrs.done())
                {
                    using (OdDbEntity entAtt = itAttrs.entity(OpenMode.kForWrite))
                    {
                        OdDbAttribute att = OdDbAttribute.cast(entAtt);

                        string sAtt;
                        // Null or empty dictionary values are skipped, so they never clear an
                        // attribute's text and are not counted; e.g. {"NAME":"A1","REV":""} on
                        // tags NAME and REV sets one attribute and returns 1.
                        if (TryGetValueNonSensitive(attributes, att.tag(), out sAtt) && !string.IsNullOrEmpty(sAtt))
                        {
                            attsSetted++;
                            att.setTextString(sAtt);
                        }
                    }

                    itAttrs.step();
                }

                itAttrs.Dispose();
            }

            return attsSetted;
        }
    }
}
