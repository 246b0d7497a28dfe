/*
 * Models a straight caliper: a segment between a start and an end point, with a number of equal
 * sampling boxes whose centers are spread evenly between the two points. Each change to the start
 * point, end point or count goes through UpdateCaliperCenters, which rebuilds the center list.
 * That method also reads Angle, whose getter stores the current line angle in _fAngle.
 * BoundingBoxWidth relies on that stored angle and on the list holding one entry per caliper. Box
 * width and height only size the boxes and never move the centers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 卡尺类
    /// </summary>
    [Serializable]
    public class CMvdLineCaliperF : CMvdShape
    {
        /* 常量定义 */
        private const int _nCaliperMaxCount = 1000;	// 卡尺数量最大值

        /* 成员变量 */
        private MVD_POINT_F _startPoint;          //起点
        private MVD_POINT_F _endPoint;            //终点
        private float _fAngle;                    //角度（-180～180之间），以右为0度，向下为正，向上为复
        private int _nCaliperCount;               //卡尺数量
        private float _fCaliperWidth;             //采样框宽度（沿着起点和终点连线方向）
        private float _fCaliperHeight;            //采样框高度（垂直于起点和终点连线方向）
        /// <summary>
        /// Cleared and refilled by UpdateCaliperCenters, which adds one entry per caliper.
        /// </summary>
        private List<MVD_POINT_F> _lCaliperCenters;      //采样框中心点集合
        private MVD_ARROW_DIRECTION _enArrowDirection;    //线箭头方向

        /// <summary>
        /// Starts with a count of one but an empty center list, because the centers are not
        /// computed here. The first StartPoint, EndPoint or CaliperCount assignment fills the list;
        /// until then BoundingBoxWidth throws.
        /// </summary>
        public CMvdLineCaliperF()
        {
            /* 初始化线段 */
            _startPoint.fX = _startPoint.fY = 0;
            _endPoint.fX = _endPoint.fY = 0;
            _fAngle = 0;
            _nCaliperCount = 1;
            _fCaliperWidth = 0;
            _fCaliperHeight = 0;
            /* LineCaliper shape类型 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CALIPER;
            /* 箭头方向 */
            _enArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_NONE;
            _lCaliperCenters = new List<MVD_POINT_F>();
        }

        /// <summary>
        /// 构造线段实例（含参构造）
        /// </summary>
        /// <param name="stStartPoint">起点坐标</param>
        /// <param name="stEndPoint">终点坐标</param>
        /// <param name="nCaliperCount">卡尺数量</param>
        /// <param name="fCaliperWidth">卡尺宽度</param>
        /// <param name="fCaliperHeight">卡尺高度</param>
        public CMvdLineCaliperF(MVD_POINT_F stStartPoint, MVD_POINT_F stEndPoint, float fCaliperWidth, float fCaliperHeight, int nCaliperCount)
        {
            if (nCaliperCount <= 0 || nCaliperCount > _nCaliperMaxCount)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                         MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                         "Count of LineCaliper needs to be 1-1000");
            }
            // Only negative sizes are rejected; zero passes.
            if (fCaliperWidth < 0 || fCaliperHeight < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                         MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                         "Width or Height of LineCaliper needs to be greater than 0");
            }

            /* 初始化线段 */
            _startPoint = stStartPoint;
            _endPoint = stEndPoint;
            _fAngle = 0;
            _nCaliperCount = nCaliperCount;
            _fCaliperWidth = fCaliperWidth;
            _fCaliperHeight = fCaliperHeight;
            /* 箭头方向 */
            _enArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_NONE;
            /* Shape类型 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CALIPER;
            // The list must exist before UpdateCaliperCenters clears and fills it, so it is
            // created first.
            _lCaliperCenters = new List<MVD_POINT_F>();
            UpdateCaliperCenters();
        }

        /// <summary>
        /// 构造线段实例(浅克隆)
        /// </summary>
        /// <param name="refShape">Shape类实例(引用)</param>
        public CMvdLineCaliperF(CMvdShape refShape)
        {
            /* 类型校验 */
            if (MVD_SHAPE_TYPE.MVD_SHAPE_CALIPER != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT);
            }

            /* 初始化Shape类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CALIPER;
            this.ShapeName = refShape.ShapeName;
            this.BorderWidth = refShape.BorderWidth;
            this.BorderStyle = refShape.BorderStyle;
            this.BorderColor = refShape.BorderColor;
            this.Interaction = refShape.Interaction;
            /* 初始化线段 */
            CMvdLineCaliperF refLine = (CMvdLineCaliperF)refShape;
            _startPoint = refLine._startPoint;
            _endPoint = refLine._endPoint;
            _fAngle = refLine._fAngle;
            _nCaliperCount = refLine._nCaliperCount;
            _fCaliperWidth = refLine._fCaliperWidth;
            _fCaliperHeight = refLine._fCaliperHeight;
            _enArrowDirection = refLine._enArrowDirection;
            // A new list is built from the source entries, so a later rebuild on either shape
            // leaves the other one unchanged.
            _lCaliperCenters = new List<MVD_POINT_F>(refLine._lCaliperCenters);

        }

        /// <summary>
        /// 线段起点坐标
        /// </summary>
        public MVD_POINT_F StartPoint
        {
            get
            {
                return _startPoint;
            }
            set
            {
                _startPoint = value;
                // Every point change rebuilds all centers, so moving a point on a 1000-box caliper
                // means 1000 list insertions.
                UpdateCaliperCenters();
            }
        }

        /// <summary>
        /// 线段end点坐标
        /// </summary>
        public MVD_POINT_F EndPoint
        {
            get
            {
                return _endPoint;
            }
            set
            {
                _endPoint = value;
                UpdateCaliperCenters();
            }
        }

        /// <summary>
        /// 几何结构位置角度（相对于x轴）
        /// </summary>
        public float Angle
        {
            // Each read recomputes the angle from the two points and stores it in _fAngle.
            // UpdateCaliperCenters reads this property for that side effect, and BoundingBoxWidth
            // then uses the stored value.
            get
            {
                //获取这条线相对于水平线的角度
                _fAngle = CMvdMathTool.CalAngleP2P(StartPoint, EndPoint);
                //将角度限制在-180～180范围之内
                _fAngle = _fAngle > 180f ? _fAngle - 360f : _fAngle;
                // CalAngleP2P returns 0 up to below 360, and the step above moves values over 180
                // down by 360. So 270 becomes -90, and the result lies above -180 and at most 180.
                return _fAngle;
            }
        }

        /// <summary>
        /// 卡尺数量
        /// </summary>
        public int CaliperCount
        {
            get
            {
                return _nCaliperCount;
            }
            set
            {
                if (value <= 0 || value > _nCaliperMaxCount)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                             MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                             "Count of LineCaliper needs to be 1-1000");
                }
                _nCaliperCount = value;
                // The count is validated before the rebuild, so an invalid value leaves both the
                // count and the centers unchanged.
                UpdateCaliperCenters();
            }
        }

        /// <summary>
        /// 卡尺宽度
        /// </summary>
        public float CaliperWidth
        {
            get
            {
                return _fCaliperWidth;
            }
            set
            {
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                             MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                             "Width of LineCaliper needs to be greater than 0");
                }
                // The width and height setters do not rebuild the centers, because the spacing
                // depends only on the points and the count.
                _fCaliperWidth = value;
            }
        }

        /// <summary>
        /// 卡尺高度
        /// </summary>
        public float CaliperHeight
        {
            get
            {
                return _fCaliperHeight;
            }
            set
            {
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                             MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                             "Height of LineCaliper needs to be greater than 0");
                }
                _fCaliperHeight = value;
            }
        }

        /// <summary>
        /// 获得卡尺采样框中心列表-先获得列表在获取卡尺中心x，y
        /// </summary>
        public List<MVD_POINT_F> CaliperCenterList
        {
            get
            {
                // Callers get the live list, not a copy, so edits to it change what
                // BoundingBoxWidth reads until the next rebuild replaces the entries.
                return _lCaliperCenters;
            }
        }

        /// <summary>
        /// 卡尺外接框中心X
        /// </summary>
        public float BoundingBoxCenterX
        {
            get
            {
                // Midpoint of the start and end points, which is also the midpoint of the evenly
                // spaced centers.
                return (_startPoint.fX + _endPoint.fX) / 2f;
            }
        }

        /// <summary>
        /// 卡尺外接框中心Y
        /// </summary>
        public float BoundingBoxCenterY
        {
            get
            {
                return (_startPoint.fY + _endPoint.fY) / 2f;
            }
        }

        /// <summary>
        /// 卡尺外接框宽度
        /// </summary>
        public float BoundingBoxWidth
        {
            get
            {
                // An empty list, as after the parameterless constructor, throws here before the
                // indexing below is reached.
                if (_lCaliperCenters.Count <= 0 || _fCaliperHeight < 0 || _fCaliperWidth < 0 || _nCaliperCount < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                             MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                             "Param Error.");
                }
                MVD_POINT_F ptStart = new MVD_POINT_F();
                MVD_POINT_F ptEnd = new MVD_POINT_F();
                // Takes the outer edge of the first box and the outer edge of the last box, each
                // shifted half a box width along x before rotation.
                ptStart.fX = _lCaliperCenters[0].fX - _fCaliperWidth / 2f;
                ptEnd.fX = _lCaliperCenters[_nCaliperCount - 1].fX + _fCaliperWidth / 2f;
                ptStart.fY = _lCaliperCenters[0].fY;
                ptEnd.fY = _lCaliperCenters[_nCaliperCount - 1].fY;
                // Each edge point is rotated about its own box center by the stored line angle,
                // which lays the half-width offset along the line. Example: start (0,0), end
                // (10,0), 4 calipers of width 2 give centers at x 2, 4, 6 and 8, edges at 1 and 9,
                // and a span of 8.
                ptStart = CMvdMathTool.GetRotatePoint(ptStart, _lCaliperCenters[0], _fAngle);
                ptEnd = CMvdMathTool.GetRotatePoint(ptEnd, _lCaliperCenters[_nCaliperCount - 1], _fAngle);
                double dBoundingBoxWidth = (float)Math.Sqrt(
                                            Math.Pow((ptStart.fX - ptEnd.fX), 2) + Math.Pow((ptStart.fY - ptEnd.fY), 2));
                double dStartToEnd = (float)Math.Sqrt(
                                            Math.Pow((_startPoint.fX - _endPoint.fX), 2) + Math.Pow((_startPoint.fY - _endPoint.fY), 2));
                // The span between the outer box edges can be shorter than the segment, because
                // the centers stop one step short of each end, so the larger value is returned. In
                // the example above the segment length 10 wins; a single caliper of width 12 on
                // the same line gives 12.
                if (dBoundingBoxWidth < dStartToEnd)
                {
                    return (float)dStartToEnd;
                }
                return (float)dBoundingBoxWidth;
            }
        }

        /// <summary>
        /// 卡尺外接框高度
        /// </summary>
        public float BoundingBoxHeight
        {
            get
            {
                // Height of one sampling box, measured across the line.
                return _fCaliperHeight;
            }
        }

        /// <summary>
        /// 线段箭头方向
        /// </summary>
        public MVD_ARROW_DIRECTION ArrowDirection
        {
            get
            {
                return _enArrowDirection;
            }
            set
            {
                // The range test relies on the enum's numeric order and accepts every value from
                // NONE to BOTH inclusive.
                if (value < MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_NONE
                    || value > MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_BOTH)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR);
                }
                _enArrowDirection = value;
            }
        }

        /// <summary>
        /// 克隆线段实例
        /// </summary>
        /// <returns>线段实例副本(深克隆)</returns>
        public object Clone()
        {
            CMvdLineCaliperF clone = (CMvdLineCaliperF)this.MemberwiseClone();
            // MemberwiseClone alone would leave both objects sharing one list, so the clone gets
            // its own copy of the centers.
            clone._lCaliperCenters = new List<MVD_POINT_F>(_lCaliperCenters);
            return clone;
        }

        /// <summary>
        /// 根据起点和终点，计算采样框中心，并保存至CaliperLine
        /// </summary>
        void UpdateCaliperCenters()
        {
            // Keeps a zero or negative count away from the spacing division below.
            if (_nCaliperCount <= 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                         MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID,
                                         "Count of LineCaliper needs to be greater than 0");
            }
            _lCaliperCenters.Clear();
            float fYLength = _endPoint.fY - _startPoint.fY;
            float fXLength = _endPoint.fX - _startPoint.fX;
            // The segment is split into count + 1 equal steps, and the centers sit on the inner
            // step points, so neither end point gets a box. Example: start (0,0), end (10,0) and
            // count 4 give steps of 2 and centers at x 2, 4, 6 and 8; count 1 gives the midpoint
            // (5,0).
            float fXDelt = fXLength / (_nCaliperCount + 1);
            float fYDelt = fYLength / (_nCaliperCount + 1);
            // Reading Angle refreshes _fAngle, which BoundingBoxWidth uses for rotation.
            float fAngle = Angle;
            MVD_POINT_F stCaliperCenter = new MVD_POINT_F();
            for (int i = 1; i < _nCaliperCount + 1; ++i)
            {
                stCaliperCenter.fX = _startPoint.fX + fXDelt * i;
                // Equal start and end points put every center on the start point.
                stCaliperCenter.fY = _startPoint.fY + fYDelt * i;
                _lCaliperCenters.Add(stCaliperCenter);
            }
        }
    }
}
