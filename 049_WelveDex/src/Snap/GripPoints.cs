using Teigha.TD;
using Teigha.Core;
using System.Collections.Generic;
using System;
using System.Linq;

namespace WelveDex.Snap
{
    /// <summary>
    /// Base for the snap point handlers, with shared geometry helpers and model-space checks.
    /// </summary>
    public class GripPoints : OdDbGripPointsPE
    {
        protected static IEnumerable<OdGePoint3d> EnumerateSegmentsMidpoints(IEnumerable<Tuple<OdGePoint3d, OdGePoint3d>> segments)
        {
            return segments.Select(s => GetGravityCenter(new[] { s.Item1, s.Item2 }));
        }

        /// <summary>
        /// Arithmetic mean of the points; an empty sequence gives the origin rather than dividing
        /// by zero.
        /// </summary>
        protected static OdGePoint3d GetGravityCenter(IEnumerable<OdGePoint3d> points)
        {
            OdGePoint3d avarage = new OdGePoint3d(0, 0, 0);
            int count = 0;
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            foreach (OdGePoint3d point in points)
            {
                ++count;
                x += point.x;
                y += point.y;
                z += point.z;
            }
            if (count > 0)
                avarage = new OdGePoint3d(x / count, y / count, z / count);
            return avarage;
        }

        /// <summary>
        /// Consecutive point pairs as segments, skipping zero-length ones; with closePolygon also
        /// the last-to-first segment. Fewer than two points yield nothing.
        /// </summary>
        protected static IEnumerable<Tuple<OdGePoint3d, OdGePoint3d>> EnumerateSegments(IEnumerable<OdGePoint3d> points, bool closePolygon)
        {
            var arrPoints = points.ToArray();
            if (arrPoints.Length > 1)
            {
                for (int index = 0; index < arrPoints.Length - 1; index++)
                {
                    if (!arrPoints[index].Equals(arrPoints[index + 1]))
                    {
                        yield return new Tuple<OdGePoint3d, OdGePoint3d>(new OdGePoint3d(arrPoints[index]), new OdGePoint3d(arrPoints[index + 1]));
                    }
                }
                if (closePolygon)
                {
                    if (!arrPoints[arrPoints.Length - 1].Equals(arrPoints[0]))
                    {
                        yield return new Tuple<OdGePoint3d, OdGePoint3d>(new OdGePoint3d(arrPoints[arrPoints.Length - 1]), new OdGePoint3d(arrPoints[0]));
                    }
                }
            }
        }


        /// <summary>
        ///  Вычисляет точку прямой, перпендикулярно которой проходит заданный сегмент
        /// </summary>
        /// <param name="startPoint"> точка прямой </param>
        /// <param name="endPoint"> точка прямой </param>
        /// <param name="lp"> точка сегмента, для которой производиться расчет </param>
        /// <returns></returns>
        public static OdGePoint3d PerpLinePoint(OdGePoint3d startPoint, OdGePoint3d endPoint, OdGePoint3d lp)
        {
            // Контрольный вектор, с которым будем проверять вектор точек start и end
            OdGeVector3d cv = new OdGeVector3d(startPoint.x, startPoint.y, startPoint.z);
            // Вычисляемый вектор от start до end
            OdGeVector3d v = new OdGeVector3d(endPoint.x, endPoint.y, endPoint.z);
            // Вычисляемый вектор для точки А (Aa)
            OdGeVector3d vAa = new OdGeVector3d(lp.x, lp.y, lp.z);

            // Вектор Cv приравниваем к нулю и обратно. (обнуление)
            v = (v - cv);
            vAa = (vAa - cv);

            // Скалярное произведение векторов
            double cx1 = vAa.dotProduct(v);
            // If start and end coincide, cx2 is zero and the division gives a non-finite result.
            double cx2 = v.dotProduct(v);
            // Projection factor along start->end; for start (0,0), end (4,0) and lp (1,3) it is
            // 0.25, giving (1,0). It is not clamped, so the result may lie beyond the segment.
            double c1 = cx1 / cx2;
            OdGeVector3d lc = v * c1;
            return new OdGePoint3d(startPoint.Add(lc));
        }

        /// <summary>
        /// Вычисляет точку прямой, перпендикулярно которой проходит заданный сегмент
        /// </summary>
        /// <param name="line"> объект прямой </param>
        /// <param name="lp"> точка сегмента, для которой производиться расчет</param>
        /// <returns></returns>
        public static OdGePoint3d PerpLinePoint(OdGeLineSeg3d line, OdGePoint3d lp)
        {
            return PerpLinePoint(line.startPoint(), line.endPoint(), lp);
        }

        protected bool IsInModelSpace(OdDbEntity pSubject)
        {
            // Only the owner id is used for the check; the block id read first is overwritten.
            OdDbObjectId blockId = pSubject.blockId();
            blockId = pSubject.ownerId();
            bool isInModelSpace = false;
            if (blockId.isValid())
            {
                OdDbObject obj = blockId.safeOpenObject(OpenMode.kForRead);
                if (obj != null)
                {
                    if (obj.isKindOf(OdDbBlockTableRecord.desc()))
                    {
                        OdDbBlockTableRecord blckTblRecord = OdDbBlockTableRecord.cast(obj);
                        string blkName = blckTblRecord.getName();
                        // Case-insensitive comparison against the model space block name.
                        if (blkName.ToUpper().Equals("*MODEL_SPACE"))
                            isInModelSpace = true;
                    }
                    obj.Dispose();
                }
            }
            return isInModelSpace;
        }

        /// <summary>
        /// Takes the id of a block table record or of an entity and checks whether the record
        /// itself, or the entity's owner, is the model space.
        /// </summary>
        protected bool IsInModelSpace(OdDbObjectId pSubjectId)
        {
            using (var subject = pSubjectId.safeOpenObject(OpenMode.kForRead))
            {
                OdDbObjectId blockId = subject.isKindOf(OdDbBlockTableRecord.desc()) ? pSubjectId : OdDbEntity.cast(subject).ownerId();
                bool isInModelSpace = false;
                if (blockId.isValid())
                {
                    OdDbObject obj = blockId.safeOpenObject(OpenMode.kForRead);
                    if (obj != null)
                    {
                        if (obj.isKindOf(OdDbBlockTableRecord.desc()))
                        {
                            OdDbBlockTableRecord odDbBlckTblRecord = OdDbBlockTableRecord.cast(obj);
                            string blkName = odDbBlckTblRecord.getName();
                            if (blkName.ToUpper().Equals("*MODEL_SPACE"))
                                isInModelSpace = true;
                        }
                        obj.Dispose();
                    }
                }
                return isInModelSpace;
            }
        }
    }
}
