/*
 * Gives object-snap points for OdDbPoint entities. The point's position is the only candidate,
 * returned for the endpoint and node modes. Every other mode, and any entity that is not a point,
 * gets an empty sequence.
 */
using System;
using System.Collections.Generic;
using Teigha.TD;
using Teigha.Core;
using System.Linq;
using QualenixLib.Extensions;
using WelveDex.Helpers;
using QualenixLib.Utils;
using WelveDex.Snap;

namespace WelveDex.Snap
{
    public class PointOverrule : Overrule
    {
        #region Static

        public static PointOverrule Overrule = new PointOverrule();

        #endregion Static

        #region OdRxOverrule Overrides

        public override bool isApplicable(OdRxObject pOverruledSubject)
        {
            return true;
        }

        #endregion OdRxOverrule Overrides

        #region Protected Functions

        protected override IEnumerable<OdGePoint3d> GetSnapPoints(OdDbEntity pSubject, OsnapMode osnapMode, IntPtr gsSelectionMark, OdGePoint3d pickPoint, OdGePoint3d lastPoint, OdGeMatrix3d xWorldToEye, OdGePoint3dArray snapPoints)
        {
            var res = Enumerable.Empty<OdGePoint3d>();
            var point = pSubject as OdDbPoint;
            if (point == null) return res;

            var pointList = new List<OdGePoint3d>() { point.position() };
            
            // Modes with no case keep the empty default.
            switch (osnapMode)
            {
                case OsnapMode.kOsModeEnd:
                case OsnapMode.kOsModeNode:
                    res = pointList;
                    break;
            }

            return res;
        }
        #endregion Protected Functions
    }
}
