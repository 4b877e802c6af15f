/*
 * Converts angles between degrees and radians; e.g. 180 degrees is π radians.
 */
using System;
using Teigha.Core;

namespace QualenixLib.Utils
{
    public class QualenixGeom
    {
        public static double ToRadian(double deg)
        {
            return ((deg * Math.PI) / (180.0));
        }

        public static double ToDegree(double rad)
        {
            return ((rad * 180.0) / Math.PI);
        }
    }
}
