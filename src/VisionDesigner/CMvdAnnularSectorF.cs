/*
 * Models a sector of a ring by center, inner and outer radius, start angle and angle range, all
 * angles in degrees. Constructors, setters, SetRadius and SetData keep 0 <= inner <= outer and a
 * positive range, while Center and StartAngle are stored unchecked. GetBoundingRect combines the
 * four corner points of the sector with the outer-circle extremes at each multiple of 90 degrees
 * the span crosses. SetData reads an AnnularComm structure from a byte buffer and validates it
 * like the constructor. GetData writes the same structure with the annulus tag, so its output can
 * be fed back to SetData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MVD.VMSDK.Comm;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 环形扇环类图形
    /// </summary>
    [Serializable]
    public class CMvdAnnularSectorF : CMvdShape
    {
        /// <summary>
        /// The constructors, SetData and SetRadius write these fields directly, bypassing the
        /// property checks, so each one that takes outside values repeats the radius and range
        /// validation.
        /// </summary>
        MVD_POINT_F stCenter;
        float fInnerRadius;
        float fOuterRadius;

        /// <summary>
        /// fStartAngle may be negative or above 360; fAngleRange is the span added to it.
        /// </summary>
        float fStartAngle;
        float fAngleRange;

        /// <summary>
        /// Leaves every radius and angle at zero. The public constructor, the AngleRange setter and
        /// SetData all reject a zero range.
        /// </summary>
        internal CMvdAnnularSectorF():base()
        {
            stCenter.fX = 0.0f;
            stCenter.fY = 0.0f;
            fInnerRadius = 0.0f;
            fOuterRadius = 0.0f;
            fStartAngle = 0.0f;
            fAngleRange = 0.0f;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ANNULARSECTOR_F;
        }
        /// <summary>
        /// 环形扇环类构造函数
        /// </summary>
        /// <param name="stCenter">圆心坐标</param>
        /// <param name="fInnerRadius">内部半径(可以为0)</param>
        /// <param name="fOuterRadius">外部半径(大于等于内部半径)</param>
        /// <param name="fStartAngle">开始角度(0-360)</param>
        /// <param name="fAngleRange">角度范围(0-360)</param>
        public CMvdAnnularSectorF(MVD_POINT_F stCenter, float fInnerRadius, float fOuterRadius, float fStartAngle, float fAngleRange)
            : base()
        {
            // Inner may equal outer (a zero-width ring) or be 0 (a plain sector). For example,
            // inner 10 with outer 5 throws.
            if (fInnerRadius < 0 || fInnerRadius > fOuterRadius)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }
            // float.Epsilon is the smallest positive float, so any positive range passes, 0 or
            // negative throws, and no upper limit is checked.
            if (fAngleRange < float.Epsilon)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }

            this.stCenter = stCenter;
            this.fInnerRadius = fInnerRadius;
            this.fOuterRadius = fOuterRadius;
            this.fStartAngle = fStartAngle;
            this.fAngleRange = fAngleRange;

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ANNULARSECTOR_F;
        }

        /// <summary>
        /// The tag is compared before the cast, so a different shape raises
        /// MVD_ERR_WRONG_SHAPETYPE. Style then goes through the base setters, while geometry is
        /// copied field by field without rechecking.
        /// </summary>
        public CMvdAnnularSectorF(CMvdShape refShape)
            : base()
        {
            if (MVD_SHAPE_TYPE.MVD_SHAPE_ANNULARSECTOR_F != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE);
            }

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ANNULARSECTOR_F;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;

            CMvdAnnularSectorF refAnnularSectorShape = (CMvdAnnularSectorF)refShape;
            stCenter = refAnnularSectorShape.stCenter;
            fInnerRadius = refAnnularSectorShape.fInnerRadius;
            fOuterRadius = refAnnularSectorShape.fOuterRadius;
            fStartAngle = refAnnularSectorShape.fStartAngle;
            fAngleRange = refAnnularSectorShape.fAngleRange;
        }

        public CMvdAnnularSectorF(CMvdAnnularSectorF refAnnul)
        {
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ANNULARSECTOR_F;
            ShapeName = refAnnul.ShapeName;
            BorderWidth = refAnnul.BorderWidth;
            BorderStyle = refAnnul.BorderStyle;
            BorderColor = refAnnul.BorderColor;
            FillColor = refAnnul.FillColor;
            Interaction = refAnnul.Interaction;

            stCenter = refAnnul.stCenter;
            fInnerRadius = refAnnul.fInnerRadius;
            fOuterRadius = refAnnul.fOuterRadius;
            fStartAngle = refAnnul.fStartAngle;
            fAngleRange = refAnnul.fAngleRange;
        }

        /// <summary>
        /// 设置图形中心
        /// </summary>
        public MVD_POINT_F Center
        {
            get
            {
                return stCenter;
            }
            set
            {
                stCenter = value;
            }
        }

        /// <summary>
        /// 内部半径(可以为0) 内部半径必须小于等于外部半径
        /// </summary>
        public float InnerRadius
        {
            get
            {
                return fInnerRadius;
            }
            set
            {
                // This is compared with the current outer radius. To grow both radii past the old
                // outer value, set OuterRadius first or use SetRadius.
                if (value < 0 || value > fOuterRadius)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                fInnerRadius = value;
            }
        }

        /// <summary>
        /// 外部半径(大于等于内部半径) 外部半径必须大于等于内部半径
        /// </summary>
        public float OuterRadius
        {
            get
            {
                return fOuterRadius;
            }
            set
            {
                if (value < fInnerRadius)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                fOuterRadius = value;
            }
        }

        /// <summary>
        /// 开始角度(顺时针0-360)
        /// </summary>
        public float StartAngle
        {
            get
            {
                return fStartAngle;
            }
            set
            {
                fStartAngle = value;
            }
        }

        /// <summary>
        /// 角度范围(顺时针0-360) 角度范围必须大于0
        /// </summary>
        public float AngleRange
        {
            get
            {
                return fAngleRange;
            }
            set
            {
                if (value < float.Epsilon)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                fAngleRange = value;
            }
        }

        /// <summary>
        /// 克隆接口
        /// </summary>
        /// <returns>返回克隆对象</returns>
        public object Clone()
        {
            // Shallow copy through MemberwiseClone. No constructor or setter runs on the copy.
            return MemberwiseClone();
        }

        // 获取外接矩形
        public override MVD_RECT_F GetBoundingRect()
        {
            float fLeft = 0.0f;
            float fRight = 0.0f;
            float fTop = 0.0f;
            float fBottom = 0.0f;
            // A negative start is brought into 0-360. For example, -30 becomes 330 and -500
            // becomes 220, and the end angle fStart + range may then pass 360.
            float fStart = StartAngle < 0 ? StartAngle % 360 + 360 : StartAngle;
            float fEnd = fStart + fAngleRange;

            // Degrees are turned into radians for Math.Cos and Math.Sin. A point at angle a lies
            // at center + r·(cos a, sin a), so 90 degrees points toward +Y.
            double dStartRadian = (double)fStart / 180 * Math.PI;
            double dEndRadian = (double)fEnd / 180 * Math.PI;

            List<MVD_POINT_F> lstPoints = new List<MVD_POINT_F>();
            // The four corners: inner and outer radius at the start angle, then at the end angle.
            // With inner radius 0, both inner points fall on the center.
            lstPoints.Add(new MVD_POINT_F(stCenter.fX + (fInnerRadius * Convert.ToSingle(Math.Cos(dStartRadian))), stCenter.fY + (fInnerRadius * Convert.ToSingle(Math.Sin(dStartRadian)))));
            lstPoints.Add(new MVD_POINT_F(stCenter.fX + (fOuterRadius * Convert.ToSingle(Math.Cos(dStartRadian))), stCenter.fY + (fOuterRadius * Convert.ToSingle(Math.Sin(dStartRadian)))));
            lstPoints.Add(new MVD_POINT_F(stCenter.fX + (fInnerRadius * Convert.ToSingle(Math.Cos(dEndRadian))), stCenter.fY + (fInnerRadius * Convert.ToSingle(Math.Sin(dEndRadian)))));
            lstPoints.Add(new MVD_POINT_F(stCenter.fX + (fOuterRadius * Convert.ToSingle(Math.Cos(dEndRadian))), stCenter.fY + (fOuterRadius * Convert.ToSingle(Math.Sin(dEndRadian)))));

            // Min and max start at the first corner and widen over the other three. fTop takes the
            // smallest Y and fBottom the largest.
            fLeft = fRight = lstPoints[0].fX;
            fTop = fBottom = lstPoints[0].fY;

            for (int i = 1; i < 4; ++i)
            {
                fLeft = Math.Min(fLeft, lstPoints[i].fX);
                fRight = Math.Max(fRight, lstPoints[i].fX);
                fTop = Math.Min(fTop, lstPoints[i].fY);
                fBottom = Math.Max(fBottom, lstPoints[i].fY);
            }
            //计算可能的极点
            int nCounter = (int)fStart / 90;
            // nCounter becomes the first multiple of 90 at or after fStart. The integer division
            // rounds down, and this step rounds up when more than 0.0001 remains. For example, 30
            // gives 0 and then 1, while 90 stays at 1.
            if ((fStart % 90) > CMvdMathTool.MVD_FLOAT_EPS)
            {
                nCounter++;
            }
            // nMaxCounter is the last multiple of 90 at or before fEnd. If the span crosses none,
            // nMaxCounter is below nCounter and only the corners count. For example, start 10 with
            // range 50 gives 1 and 0.
            int nMaxCounter = (int)fEnd / 90;

            if (nMaxCounter >= nCounter)
            {
                // Outer-circle extremes indexed by multiple of 90: 0 is +X (0°), 1 is +Y (90°), 2
                // is -X (180°) and 3 is -Y (270°).
                List<MVD_POINT_F> lstExtremePoints = new List<MVD_POINT_F>();
                lstExtremePoints.Add(new MVD_POINT_F(stCenter.fX + fOuterRadius, stCenter.fY));
                lstExtremePoints.Add(new MVD_POINT_F(stCenter.fX, stCenter.fY + fOuterRadius));
                lstExtremePoints.Add(new MVD_POINT_F(stCenter.fX - fOuterRadius, stCenter.fY));
                lstExtremePoints.Add(new MVD_POINT_F(stCenter.fX, stCenter.fY - fOuterRadius));
                // Each crossed multiple adds its extreme, and i % 4 wraps spans past 360. For
                // example, start 300 with range 120 gives fEnd 420 and nCounter = nMaxCounter = 4,
                // so index 0 adds the +X point.
                for (int i = nCounter; i <= nMaxCounter; ++i)
                {

                    int nExtreme = i % 4;
                    fLeft = Math.Min(fLeft, lstExtremePoints[nExtreme].fX);
                    fRight = Math.Max(fRight, lstExtremePoints[nExtreme].fX);
                    fTop = Math.Min(fTop, lstExtremePoints[nExtreme].fY);
                    fBottom = Math.Max(fBottom, lstExtremePoints[nExtreme].fY);

                }
            }
            return new MVD_RECT_F() { fX = fLeft, fY = fTop, fWidth = fRight - fLeft, fHeight = fBottom - fTop };
        }
        public override unsafe void SetData(byte[] data)
        {
            // Buffers shorter than AnnularComm are rejected. Longer ones are read from the start
            // and the extra bytes ignored.
            if (data == null || data.Length < Marshal.SizeOf(typeof(AnnularComm)))
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, "Data is not correct.");
            }


            // Pinning the array gives Marshal.PtrToStructure a stable address to copy the bytes
            // from into a managed AnnularComm.
            fixed (byte* pBuffer = data)
            {
                AnnularComm annular = (AnnularComm)Marshal.PtrToStructure((IntPtr)pBuffer, typeof(AnnularComm));

                // Only the annulus tag that GetData writes is accepted.
                if (COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_ANNULUS != annular.headComm.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, "Type is not supported!");
                }

                // These are the constructor's rules. Every check finishes before the first
                // assignment, so a rejected buffer leaves the shape unchanged.
                if (annular.dataComm.InnerRadius < 0 || annular.dataComm.InnerRadius > annular.dataComm.OuterRadius)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }
                if (annular.dataComm.AngleExtend < float.Epsilon)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                fInnerRadius = annular.dataComm.InnerRadius;
                fOuterRadius = annular.dataComm.OuterRadius;
                stCenter.fX = annular.dataComm.CenterPoint.X;
                stCenter.fY = annular.dataComm.CenterPoint.Y;
                fStartAngle = annular.dataComm.StartAngle;
                fAngleRange = annular.dataComm.AngleExtend;

            }
        }

        public override byte[] GetData()
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                // The array and the unmanaged block have the same marshalled size, so the final
                // copy fills the array exactly.
                int nSize = Marshal.SizeOf(typeof(AnnularComm));
                byte[] byData = new byte[nSize];

                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AnnularComm)));
                AnnularComm refComm = new AnnularComm();
                // Of these header fields, SetData here checks only Type.
                refComm.headComm.Version = COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
                refComm.headComm.Source = COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
                refComm.headComm.Type = COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_ANNULUS;
                refComm.dataComm.AngleExtend = this.AngleRange;
                refComm.dataComm.StartAngle = this.StartAngle;
                refComm.dataComm.InnerRadius = this.InnerRadius;
                refComm.dataComm.OuterRadius = this.OuterRadius;
                refComm.dataComm.CenterPoint.X = this.Center.fX;
                refComm.dataComm.CenterPoint.Y = this.Center.fY;

                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure to release.
                Marshal.StructureToPtr(refComm, ptr, false);
                Marshal.Copy(ptr, byData, 0, Marshal.SizeOf(typeof(AnnularComm)));

                return byData;
            }
            finally
            {
                // The unmanaged block is freed here whether marshalling succeeds or throws; the
                // returned array is managed memory.
                if (IntPtr.Zero != ptr)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Validates both radii as one pair, which avoids the order limits of the separate setters.
        /// Going from inner 5 / outer 10 to inner 20 / outer 30, setting InnerRadius first throws
        /// because 20 &gt; 10, while SetRadius(20, 30) succeeds.
        /// </summary>
        public void SetRadius(float InnerRadius, float OuterRadius)
        {

            if (InnerRadius < 0 || InnerRadius > OuterRadius)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }

            fInnerRadius = InnerRadius;
            fOuterRadius = OuterRadius;

        }
    };
}
