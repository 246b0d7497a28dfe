/*
 * Represents a rectangle by its center, a non-negative width and height, and a rotation angle in
 * degrees kept within [-180, 180]; the property setters enforce those ranges for every constructor
 * and for SetData. Geometry is derived on demand rather than stored. GetBoundingRect, MinimumX and
 * MinimumY each rebuild the four corners from the center and size, rotate them about the center
 * when the angle is non-zero, and take the extremes; LeftTopX and LeftTopY work from the angle of
 * the diagonal instead. SetData and GetData convert to and from the RectComm record, whose header
 * type must be the rotated-box value from the exchange enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices; 
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// There are two ways to copy: the copy constructors assign the properties one by one through
    /// their setters, while Clone copies the fields directly.
    /// </summary>
    [Serializable]
    public class CMvdRectangleF: CMvdShape,ICloneable
    {
        #region Construction and Destructor

        /// <summary>
        /// Zero width and height pass here because the setters reject only negative sizes.
        /// </summary>
        internal CMvdRectangleF():base()          
        {           
            this.CenterX = 0;
            this.CenterY = 0;
            this.Width = 0;
            this.Height = 0;
            this.Angle = 0;
             
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_RECTANGLE;
            m_enArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_RIGHT;
        }
    
        public CMvdRectangleF(float fCenterX, float fCenterY, float fWidth, float fHeight)
        {
            // This repeats the Width and Height setter check, so a size of exactly zero is allowed
            // and any negative size throws.
            if (fWidth < 0f || fHeight < 0f)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
            }

            this.CenterX = fCenterX;
            this.CenterY = fCenterY;
            this.Width = fWidth;
            this.Height = fHeight;
            this.Angle = 0;
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_RECTANGLE;
            m_enArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_RIGHT;
        }
        /// <summary>
        /// The argument is typed as the base shape but must report the rectangle ShapeType. A null
        /// argument throws NullReferenceException at that check, and an object that reports the
        /// rectangle type without being a CMvdRectangleF throws InvalidCastException at the cast
        /// below.
        /// </summary>
        public CMvdRectangleF(CMvdShape refShape) 
        {
            if (MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_RECTANGLE != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT);
            }

            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_RECTANGLE;
            this.ShapeName = refShape.ShapeName;
            this.BorderWidth = refShape.BorderWidth;
            this.BorderStyle = refShape.BorderStyle;
            this.BorderColor = refShape.BorderColor;
            this.FillColor = refShape.FillColor;
            this.Interaction = refShape.Interaction;
            CMvdRectangleF refRect = (CMvdRectangleF)refShape;
            this.CenterX = refRect.CenterX;
            this.CenterY = refRect.CenterY;
            this.Width = refRect.Width;
            this.Height = refRect.Height;
            this.Angle = refRect.Angle;
            this.m_enArrowDirection = refRect.m_enArrowDirection;
        }

        /// <summary>
        /// Copies the same fields as the CMvdShape overload but skips the type check, since the
        /// parameter is already this class; a null argument throws NullReferenceException on the
        /// first read.
        /// </summary>
        public CMvdRectangleF(CMvdRectangleF refRect)
        {
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_RECTANGLE;
            this.ShapeName = refRect.ShapeName;
            this.BorderWidth = refRect.BorderWidth;
            this.BorderStyle = refRect.BorderStyle;
            this.BorderColor = refRect.BorderColor;
            this.FillColor = refRect.FillColor;
            this.Interaction = refRect.Interaction;
            this.CenterX = refRect.CenterX;
            this.CenterY = refRect.CenterY;
            this.Width = refRect.Width;
            this.Height = refRect.Height;
            this.Angle = refRect.Angle;
            this.m_enArrowDirection = refRect.m_enArrowDirection;
        }
        #endregion

        #region User Interface
        /// <summary>
        /// MemberwiseClone copies every field, inherited ones included, without running any setter;
        /// the rectangle's own fields are floats and an enum, so the clone shares none of them with
        /// the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region InternalData

        /// <summary>
        /// Returns the axis-aligned box around the possibly rotated rectangle as a top-left corner
        /// plus a size. Example: center (10, 10), width 4, height 2 and angle 0 give corners with x
        /// from 8 to 12 and y from 9 to 11, so the result is x 8, y 9, width 4, height 2.
        /// </summary>
        public override MVD_RECT_F GetBoundingRect()
        {
            float fMinX = 0f;
            float fMaxX = 0f;
            float fMinY = 0f;
            float fMaxY = 0f;

            List<MVD_POINT_F> lstBoundPoints = new List<MVD_POINT_F>();
            
            // top right
            lstBoundPoints.Add(new MVD_POINT_F(this.CenterX + m_fWidth * 0.5f, this.CenterY - m_fHeight * 0.5f));
            // bottom right
            lstBoundPoints.Add(new MVD_POINT_F(this.CenterX + m_fWidth * 0.5f, this.CenterY + m_fHeight * 0.5f));
            // bottom left
            lstBoundPoints.Add(new MVD_POINT_F(this.CenterX - m_fWidth * 0.5f, this.CenterY + m_fHeight * 0.5f));
            // top left
            lstBoundPoints.Add(new MVD_POINT_F(this.CenterX - m_fWidth * 0.5f, this.CenterY - m_fHeight * 0.5f));

            // Angles within 0.0001 of zero skip rotation and use the unrotated corners; MinimumX
            // and MinimumY use Single.Epsilon as their threshold instead.
            if (Math.Abs(m_fAngle) > CMvdMathTool.MVD_FLOAT_EPS)
            {
                MVD_POINT_F stRotateCenter = new MVD_POINT_F(this.CenterX, this.CenterY);

                lstBoundPoints[0] = CMvdMathTool.GetRotatePoint(lstBoundPoints[0], stRotateCenter, m_fAngle);
                // The minimum and maximum start from the first rotated corner rather than from
                // zero, so the box stays correct when every coordinate is negative or every one is
                // positive.
                fMinX = fMaxX = lstBoundPoints[0].fX;
                fMinY = fMaxY = lstBoundPoints[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    lstBoundPoints[i] = CMvdMathTool.GetRotatePoint(lstBoundPoints[i], stRotateCenter, m_fAngle);

                    fMinX = Math.Min(fMinX, lstBoundPoints[i].fX);
                    fMaxX = Math.Max(fMaxX, lstBoundPoints[i].fX);
                    fMinY = Math.Min(fMinY, lstBoundPoints[i].fY);
                    fMaxY = Math.Max(fMaxY, lstBoundPoints[i].fY);
                }
            }
            else
            {
                fMinX = fMaxX = lstBoundPoints[0].fX;
                fMinY = fMaxY = lstBoundPoints[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    fMinX = Math.Min(fMinX, lstBoundPoints[i].fX);
                    fMaxX = Math.Max(fMaxX, lstBoundPoints[i].fX);
                    fMinY = Math.Min(fMinY, lstBoundPoints[i].fY);
                    fMaxY = Math.Max(fMaxY, lstBoundPoints[i].fY);
                }
            }
            MVD_RECT_F rectTmp;
            rectTmp.fX = fMinX;
            rectTmp.fY = fMinY;
            // Width and height are differences of the extremes, so they are never negative, and a
            // zero-sized rectangle yields a zero-sized box at its center.
            rectTmp.fWidth = fMaxX - fMinX;
            rectTmp.fHeight = fMaxY - fMinY;
            return rectTmp;
        }   //Get BoundingRect End


        /// <summary>
        /// The center coordinates have no range check, so any float, negative values included, is
        /// accepted.
        /// </summary>
        public float CenterX { get; set; }
        public float CenterY { get; set; }

        private float m_fWidth = 0;
        public float Width
        {
            get { return m_fWidth; }
            set
            {
                // Zero is allowed and only negative values throw; because SetData assigns through
                // this setter, it rejects a record that carries a negative box width.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                m_fWidth = value;
            }
        }

        private float m_fHeight = 0;
        public float Height
        {
            get { return m_fHeight; }
            set
            {
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                m_fHeight = value;
            }
        }

        private float m_fAngle = 0;
        public float Angle
        {
            get { return m_fAngle; }
            set
            {
                // The range is inclusive at both ends, so both -180 and 180 are accepted even
                // though they describe the same orientation.
                if (value < -180f || value > 180f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                m_fAngle = value;
            }
        }

        private MVD_ARROW_DIRECTION m_enArrowDirection;
        public MVD_ARROW_DIRECTION ArrowDirection
        {
            get { return m_enArrowDirection; }
            set
            {
                // The check compares the underlying integers, so it assumes the valid members run
                // consecutively from RIGHT to BOTH; any integer cast to the enum inside that span
                // passes.
                if (value < MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_RIGHT ||
                    value > MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_BOTH)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM);
                }
                m_enArrowDirection = value;
            }
        }

        /// <summary>
        /// Gives the x of the corner that lies at (-width/2, -height/2) before rotation, rotated
        /// with the rectangle by the same matrix as GetRotatePoint. Example: width 4, height 2,
        /// angle 0 give atan2(2, 4) of about 0.4636 radians and a half diagonal of about 2.236;
        /// 2.236 times cos 0.4636 is 2, so the result is CenterX - 2.
        /// </summary>
        public float LeftTopX
        {
            get
            {
                // This is the angle, in radians, of the diagonal from the center to the corner at
                // (+width/2, +height/2).
                float fDiagonalAngle = (float)Math.Atan2(m_fHeight, m_fWidth);
                float fBoxDiagonal = (float)Math.Sqrt(m_fWidth * m_fWidth + m_fHeight * m_fHeight);
                // Adding 360 degrees to a negative angle leaves cos and sin unchanged, so this
                // step does not change the result.
                float fAngle = Angle < 0 ? Angle + 360 : Angle;

                // The full diagonal length is halved here, which gives the distance from the
                // center to each corner.
                float fLeftX = (float)(fBoxDiagonal * 0.5 * Math.Cos(fDiagonalAngle + fAngle / 180f * Math.PI));

                return CenterX - fLeftX;
            }
        }

        /// <summary>
        /// Uses the same computation as LeftTopX with sine in place of cosine; for width 4, height
        /// 2 and angle 0 the sine term is 1, so the result is CenterY - 1.
        /// </summary>
        public float LeftTopY
        {
            get
            {
                float fDiagonalAngle = (float)Math.Atan2(m_fHeight, m_fWidth);
                float fBoxDiagonal = (float)Math.Sqrt(m_fWidth * m_fWidth + m_fHeight * m_fHeight);

                float fAngle = Angle < 0 ? Angle + 360 : Angle;
                float fLeftY = (float)(fBoxDiagonal * 0.5 * Math.Sin(fDiagonalAngle + fAngle / 180f * Math.PI));

                return CenterY - fLeftY;
            }
        }

        /// <summary>
        /// Gives the same quantity as the x of GetBoundingRect, but it rotates the corners with the
        /// private GetRotatePoint below rather than with CMvdMathTool.
        /// </summary>
        public float MinimumX
        {
            get
            {
                MVD_POINT_F[] pts = new MVD_POINT_F[4];
                pts[0].fX = CenterX - m_fWidth * 0.5f;
                pts[0].fY = CenterY - m_fHeight * 0.5f;
                pts[1].fX = CenterX + m_fWidth * 0.5f;
                pts[1].fY = CenterY - m_fHeight * 0.5f;
                pts[2].fX = CenterX + m_fWidth * 0.5f;
                pts[2].fY = CenterY + m_fHeight * 0.5f;
                pts[3].fX = CenterX - m_fWidth * 0.5f;
                pts[3].fY = CenterY + m_fHeight * 0.5f;
                if (Math.Abs(m_fAngle) > Single.Epsilon)
                {
                    // The first corner's rotated x seeds the minimum without being stored back
                    // into the array, because only that value is needed before the loop moves on
                    // to the other corners.
                    float fMinimum = GetRotatePoint(pts[0]).fX;
                    for (int i = 1; i < 4; i++)
                    {
                        pts[i] = GetRotatePoint(pts[i]);
                        fMinimum = pts[i].fX < fMinimum ? pts[i].fX : fMinimum;
                    }
                    return fMinimum;
                }
                else
                {
                    float fMinimum = pts[0].fX;
                    for (int i = 1; i < 4; i++)
                    {
                        fMinimum = pts[i].fX < fMinimum ? pts[i].fX : fMinimum; 
                    }
                    return fMinimum; 
                }
            }
        }

        /// <summary>
        /// Works like MinimumX on the y coordinates.
        /// </summary>
        public float MinimumY
        {
            get 
            {
                MVD_POINT_F[] pts = new MVD_POINT_F[4];
                pts[0].fX = CenterX - m_fWidth * 0.5f;
                pts[0].fY = CenterY - m_fHeight * 0.5f;
                pts[1].fX = CenterX + m_fWidth * 0.5f;
                pts[1].fY = CenterY - m_fHeight * 0.5f;
                pts[2].fX = CenterX + m_fWidth * 0.5f;
                pts[2].fY = CenterY + m_fHeight * 0.5f;
                pts[3].fX = CenterX - m_fWidth * 0.5f;
                pts[3].fY = CenterY + m_fHeight * 0.5f;
                if (Math.Abs(m_fAngle) > Single.Epsilon)
                {
                    float fMinimum = GetRotatePoint(pts[0]).fY;
                    for (int i = 1; i < 4; i++)
                    {
                        pts[i] = GetRotatePoint(pts[i]);
                        fMinimum = pts[i].fY < fMinimum ? pts[i].fY : fMinimum;
                    }
                    return fMinimum;
                }
                else
                {
                    float fMinimum = pts[0].fY;
                    for (int i = 1; i < 4; i++)
                    {
                        fMinimum = pts[i].fY < fMinimum ? pts[i].fY : fMinimum;
                    }
                    return fMinimum; 
                }
            }
        }
        
        #endregion 
    

        #region Auxiliary Function

        /// <summary>
        /// Rotates a point about the center by m_fAngle degrees using the standard rotation matrix.
        /// Example: an angle of 90 moves (CenterX + 1, CenterY) to (CenterX, CenterY + 1), since
        /// cos 90° is 0 and sin 90° is 1, up to float rounding.
        /// </summary>
        private MVD_POINT_F GetRotatePoint(MVD_POINT_F stSrcPoint)
        {
            MVD_POINT_F stDstPoint; 
            float pi = Convert.ToSingle(Math.PI);
            float theta= m_fAngle/180.0f*pi;

            stDstPoint.fX = Convert.ToSingle((stSrcPoint.fX - CenterX) * Math.Cos(theta) -
                        (stSrcPoint.fY - CenterY) * Math.Sin(theta) + CenterX);

            stDstPoint.fY = Convert.ToSingle((stSrcPoint.fX - CenterX) * Math.Sin(theta) +
                        (stSrcPoint.fY - CenterY) * Math.Cos(theta) + CenterY);
            return stDstPoint;  
        }

        #endregion
        /// <summary>
        /// Reads one RectComm record from the start of the array. If the header type is not the
        /// rotated-box value, it throws before changing any field. Otherwise it assigns through the
        /// setters in the order width, height, center, angle, so a bad height or angle throws and
        /// leaves the earlier assignments in place.
        /// </summary>
        public override unsafe void SetData(byte[] data)
        {
            if (data == null)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_COMMON, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, "Data is not correct.");
            }
            fixed (byte* pDataPointer = data)
            {
                // The fixed block pins the array so the garbage collector cannot move it while
                // Marshal reads through the raw pointer.
                RectComm rectData = (RectComm)Marshal.PtrToStructure((IntPtr)pDataPointer, typeof(RectComm));
                if (MVD.VMSDK.Comm.COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_RECT_BOX != rectData.headComm.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_COMMON, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, "Type is not supported!");
                }
                this.Width = rectData.dataComm.BoxWidth;
                this.Height = rectData.dataComm.BoxHeight;
                this.CenterX = rectData.dataComm.CenterPoint.X;
                this.CenterY = rectData.dataComm.CenterPoint.Y;
                this.Angle = rectData.dataComm.Angle;
            }
        }

        /// <summary>
        /// Fills a RectComm with the version 440 and MVDSDK source header values and the
        /// rotated-box type, marshals it into unmanaged memory, and copies exactly
        /// Marshal.SizeOf(RectComm) bytes into a new array that SetData can read back.
        /// </summary>
        public override byte[] GetData()
        {
            IntPtr pPointer = IntPtr.Zero;
            try
            {
                int nLen = Marshal.SizeOf(typeof(RectComm));

                byte[] data = new byte[nLen];
                
                // StructureToPtr can only write to an IntPtr, so the bytes pass through this
                // unmanaged buffer, which the finally block frees whether or not the copy throws.
                pPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RectComm)));

                RectComm rectData = default(RectComm);
                rectData.headComm.Version = MVD.VMSDK.Comm.COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
                rectData.headComm.Source = MVD.VMSDK.Comm.COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
                rectData.headComm.Type = MVD.VMSDK.Comm.COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_RECT_BOX;
                rectData.dataComm.BoxWidth = this.Width;
                rectData.dataComm.BoxHeight = this.Height;
                rectData.dataComm.Angle =this.Angle;
                rectData.dataComm.CenterPoint.X = this.CenterX;
                rectData.dataComm.CenterPoint.Y = this.CenterY;


                // fDeleteOld is false because the freshly allocated buffer holds no earlier
                // structure whose contents would need releasing.
                Marshal.StructureToPtr(rectData, pPointer, false);

                Marshal.Copy(pPointer, data, 0, Marshal.SizeOf(typeof(RectComm)));

                return data; 
            }
            finally
            {
                // The pointer is still zero if AllocHGlobal threw, and this guard skips freeing in
                // that case.
                if (IntPtr.Zero != pPointer)
                {
                    Marshal.FreeHGlobal(pPointer);
                    pPointer = IntPtr.Zero;
                }
            }
        
        }
    }
}
