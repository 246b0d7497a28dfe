/*
 * Describes calipers spread along a circular arc, given by a center, a radius, a start angle and
 * an angle range in degrees, plus the number and size of the calipers. Whenever the center,
 * radius, start angle, range or count changes, UpdateCaliperInfo rebuilds two parallel lists, one
 * center and one angle per caliper in the same order, so each list then holds CaliperCount
 * entries. Caliper width and height do not affect those lists. The setters and the full
 * constructor require a radius of at least half the caliper width, a start angle in [-180, 180], a
 * range above zero up to 360, and a count from 1 to 1000.
 */
using System;
using System.Collections.Generic;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    [Serializable]
    public class CMvdSectorCaliperF : CMvdShape
    {
        #region Construction and Destructor
        /// <summary>
        /// With a count of 1 and a range of 0 the step is 0, so each list gets a single entry:
        /// angle 0 and a point built from the center at radius 0.
        /// </summary>
        public CMvdSectorCaliperF() : base()
        {
            _stCenter.fX = _stCenter.fY = 0;
            _fRadius = 0;
            _fStartAngle = 0;
            _fAngleRange = 0;
            _nCaliperCount = 1;
            _fCaliperWidth = 0;
            _fCaliperHeight = 0;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_SECTORCALIPER;
            _enArrowDirection = MVD_SECTORCALIPER_ARROW_DIRECTION.MVD_SECTORCALIPER_ARROW_DIRECTION_LEFT;
            _lCaliperCenters = new List<MVD_POINT_F>();
            _lCaliperAngles = new List<float>();
            UpdateCaliperInfo();
        }

        /// <summary>
        /// Checks every argument before storing any, then builds the lists once. Example: start 0,
        /// range 90 and count 3 give a step of 30 and caliper angles of 15, 45 and 75.
        /// </summary>
        public CMvdSectorCaliperF(MVD_POINT_F stCenter, float fRadius, float fStartAngle, float fAngleRange,
            float fCaliperWidth, float fCaliperHeight, int nCaliperCount)
        {
            // The radius is compared with the caliper width passed in, because no field has been
            // assigned yet.
            if(fRadius < 0 || fRadius < fCaliperWidth / 2)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                    "The radius should be bigger than half of Caliper Width.");
            }
            if (fStartAngle < -180f || fStartAngle > 180f)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                    "The angle of the shape should be between (-180, 180].");
            }
            // Values below Single.Epsilon, which covers zero and every negative range, are
            // rejected; 360 itself is allowed and spans a full circle.
            if(fAngleRange < Single.Epsilon || fAngleRange > 360)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                    "The AngleRange of the annular sector should be between (0, 360].");
            }
            if (nCaliperCount <= 0 || nCaliperCount > _nCaliperMaxCount)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                    "Count of SectorCaliper needs to be 1-"+ _nCaliperMaxCount.ToString());
            }
            if (fCaliperWidth < 0 || fCaliperHeight < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,"Width or Height of SectorCaliper needs to be greater than 0");
            }
            _stCenter = stCenter;
            _fRadius = fRadius;
            _fStartAngle = fStartAngle;
            _fAngleRange = fAngleRange;
            _nCaliperCount = nCaliperCount;
            _fCaliperWidth = fCaliperWidth;
            _fCaliperHeight = fCaliperHeight;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_SECTORCALIPER;
            _enArrowDirection = MVD_SECTORCALIPER_ARROW_DIRECTION.MVD_SECTORCALIPER_ARROW_DIRECTION_LEFT;
            _lCaliperCenters = new List<MVD_POINT_F>();
            _lCaliperAngles = new List<float>();
            UpdateCaliperInfo();

        }

        /// <summary>
        /// Copies the computed lists into new List instances rather than recomputing them, so the
        /// copy starts with the same centers and angles, and later rebuilds of either object's
        /// lists do not touch the other.
        /// </summary>
        public CMvdSectorCaliperF(CMvdShape refShape)
        {
            if (refShape == null)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_NULL_REFERENCE);
            }
            if (MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_SECTORCALIPER != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_SECTORCALIPER;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            Interaction = refShape.Interaction;
            // An object that reports the sector-caliper type without being this class throws
            // InvalidCastException here.
            CMvdSectorCaliperF refSectorCaliper = (CMvdSectorCaliperF)refShape;
            _stCenter = refSectorCaliper._stCenter;
            _fStartAngle = refSectorCaliper._fStartAngle;
            _fAngleRange = refSectorCaliper._fAngleRange;
            _nCaliperCount = refSectorCaliper._nCaliperCount;
            _fCaliperWidth = refSectorCaliper._fCaliperWidth;
            _fCaliperHeight = refSectorCaliper._fCaliperHeight;
            _fRadius = refSectorCaliper._fRadius;
            _enArrowDirection = refSectorCaliper._enArrowDirection;
            _lCaliperCenters = new List<MVD_POINT_F>(refSectorCaliper._lCaliperCenters);
            _lCaliperAngles = new List<float>(refSectorCaliper._lCaliperAngles);
        }
        #endregion
        #region User Interface

        /// <summary>
        /// The setter has no check, and every assignment rebuilds the lists, even when the value is
        /// unchanged.
        /// </summary>
        public MVD_POINT_F Center
        {
            get { return _stCenter; }
            set
            {
                this._stCenter = value;
                UpdateCaliperInfo();
            }

        }

        public float Radius
        {
            get { return _fRadius; }
            set 
            {
                // Together with the CaliperWidth setter, this keeps the radius at least half the
                // caliper width whichever of the two changes; to widen the calipers beyond twice
                // the radius, raise Radius first.
                if (value < 0 || value < _fCaliperWidth / 2)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Radius of SectorCaliper needs to be bigger than CaliperWidth/2]");
                }
                this._fRadius = value;
                UpdateCaliperInfo();
            }
        }

        public float StartAngle
        {
            get { return _fStartAngle; }
            set
            {
                if (value < -180.0f || value > 180.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Angle Range of SectorCaliper needs to be [-180,180]");
                }
                this._fStartAngle = value;
                UpdateCaliperInfo();
            }
        }

        public float AngleRange
        {
            get { return _fAngleRange; }
            set
            {
                if (value < Single.Epsilon || value > 360)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Angle Range of SectorCaliper needs to be [0,360]");
                }
                this._fAngleRange = value;
                UpdateCaliperInfo();
            }
        }

        public int CaliperCount
        {
            get { return _nCaliperCount; }
            set 
            {
                if(value <= 0 || value >_nCaliperMaxCount )
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Count of SectorCaliper needs to be 1-"+ _nCaliperMaxCount.ToString());
                }
                this._nCaliperCount = value;
                UpdateCaliperInfo();
            }
        }

        /// <summary>
        /// Does not call UpdateCaliperInfo, because the width affects only the bounding rectangle
        /// and the radius check, not the caliper centers or angles.
        /// </summary>
        public float CaliperWidth
        {
            get { return _fCaliperWidth; }
            set 
            {
                if (value < 0 || _fRadius < value / 2)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Width of SectorCaliper needs to be [0,Radius*2]");
                }
                this._fCaliperWidth = value;
            }
        }

        public float CaliperHeight
        {
            get { return _fCaliperHeight; }
            set 
            {
                if(value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                        "Height of SectorCaliper needs to be greater than 0");
                }
                this._fCaliperHeight = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so each rebuild clears and refills the very
        /// object a caller holds.
        /// </summary>
        public List<MVD_POINT_F> CaliperCenterList
        {
            get { return _lCaliperCenters; }
        }

        public List<float> CaliperAngleList
        {
            get { return _lCaliperAngles; }
        }

        private MVD_SECTORCALIPER_ARROW_DIRECTION _enArrowDirection;
        public MVD_SECTORCALIPER_ARROW_DIRECTION ArrowDirection
        {
            get { return _enArrowDirection; }
            set
            {
                if (value < MVD_SECTORCALIPER_ARROW_DIRECTION.MVD_SECTORCALIPER_ARROW_DIRECTION_LEFT ||
                    value > MVD_SECTORCALIPER_ARROW_DIRECTION.MVD_SECTORCALIPER_ARROW_DIRECTION_BOTH)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM);
                }
                _enArrowDirection = value;
            }
        }

         #endregion
        #region Internal Data
         /// <summary>
         /// MemberwiseClone copies the list references, so the clone and the original share one
         /// list of centers and one of angles; a setter called on either object clears and refills
         /// the lists seen by both.
         /// </summary>
         public object Clone()
         {
             return this.MemberwiseClone();
         }
        /// <summary>
        /// Uses the full circle of the radius plus half the caliper width, whatever the start angle
        /// and range. Example: radius 100 and caliper width 20 give 110, so the box is 220 by 220,
        /// starting 110 left of and above the center.
        /// </summary>
        public override MVD_RECT_F GetBoundingRect()
        {
            float newRadius = this._fRadius + this._fCaliperWidth / 2;
            return new MVD_RECT_F
            {
                fX = this._stCenter.fX - newRadius,
                fY = this._stCenter.fY - newRadius,
                fWidth = 2 * newRadius,
                fHeight = 2 * newRadius
            };
        }

        /// <summary>
        /// Splits the range into CaliperCount equal slices and puts one caliper at the middle of
        /// each; each center comes from rotating the point one radius to the right of the center,
        /// about the center, by that caliper's angle.
        /// </summary>
        private void UpdateCaliperInfo()
        {
            // This guard keeps fStep from dividing by zero, which with floats would give infinity
            // or NaN instead of throwing.
            if (_nCaliperCount <= 0)
            { 
               throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH,
                    "Count of SectorCaliper needs to be greater than 0");
            }
            // Clearing first stops old entries from surviving when the count shrinks.
            _lCaliperCenters.Clear();
            _lCaliperAngles.Clear();
            float fStep = _fAngleRange / _nCaliperCount;
            float fTempAngle = 0;
            MVD_POINT_F stRotatePoint = new MVD_POINT_F();
            MVD_POINT_F stOldPoint = new MVD_POINT_F();
            stOldPoint.fX = _stCenter.fX + _fRadius;
            stOldPoint.fY = _stCenter.fY;
            float fCaliperAngle = 0;
            for (int i = 0; i < _nCaliperCount; i++)
            { 
                fTempAngle = _fStartAngle + ((i + 0.5f) * fStep);
                // The stored angle is folded into (-180, 180], but the rotation uses the unfolded
                // value. Example: start 170, range 40 and count 2 give a step of 20 and raw angles
                // of 180 and 200, stored as 180 and -160.
                fCaliperAngle = fTempAngle > 180 ? fTempAngle - 360 : fTempAngle;
                _lCaliperAngles.Add(fCaliperAngle);
                stRotatePoint = CMvdMathTool.GetRotatePoint( stOldPoint, _stCenter, fTempAngle);
                _lCaliperCenters.Add(stRotatePoint);
            }
        }
        #endregion

        #region private member
        /// <summary>
        /// This is the upper limit on CaliperCount that the constructor and the setter both check.
        /// </summary>
        private const int _nCaliperMaxCount = 1000;
        private MVD_POINT_F _stCenter;
        private float _fRadius;
        private float _fStartAngle;
        private float _fAngleRange;
        private int _nCaliperCount;
        private float _fCaliperWidth;
        private float _fCaliperHeight;
        private List<MVD_POINT_F> _lCaliperCenters;
        private List<float> _lCaliperAngles;
         #endregion 
    }
}
