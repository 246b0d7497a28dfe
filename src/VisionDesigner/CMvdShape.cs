/*
 * Abstract base for the shape classes. It holds the shared styling: name, border width, dash
 * style, border and fill colors, and the interaction flag. It also holds the ShapeType tag, which
 * each subclass constructor overwrites. The constructor fills the defaults through the same
 * property setters that later enforce their rules. Measure, GetBoundingRect, SetData and GetData
 * each throw a not-supported MvdException here, so a subclass answers only the operations it
 * overrides. The derived constructors that take a CMvdShape compare ShapeType before casting, so
 * this tag decides which copies they accept.
 */
using System;
namespace VisionDesigner
{
    [Serializable]
    public abstract class CMvdShape
    {
        private MVD_COLOR stFillColor;
        private MVD_DASH_STYLE _enBorderStyle;

        /// <summary>
        /// Backing value for BorderWidth. It starts at 2, the same default the constructor assigns
        /// again through the setter.
        /// </summary>
        private uint m_nBorderWidth = 2;

        /// <summary>
        /// Each default goes through its property setter, so the defaults must stay inside the
        /// setter ranges or construction itself throws. ShapeType stays at the enum default until a
        /// derived constructor sets it.
        /// </summary>
        public CMvdShape()
        {
            ShapeType = default(MVD_SHAPE_TYPE);
            ShapeName = "UntitledName";
            BorderWidth = 2;
            BorderStyle = MVD_DASH_STYLE.MVD_SHAPE_BORDERSTYLE_SOLID;
            BorderColor = new MVD_COLOR(0, 0, 0, 255);
            FillColor = new MVD_COLOR(0, 0, 0, 0);
            Interaction = false;
        }

        ~CMvdShape()
        {
        }

        /// <summary>
        /// 图形类型
        /// </summary>
        public MVD_SHAPE_TYPE ShapeType { get; protected set; }

        /// <summary>
        /// 图形名称
        /// </summary>
        public string ShapeName { get; set; }

        /// <summary>
        /// 图形线宽 输入只能为正整数
        /// </summary>
        public uint BorderWidth
        {
            get
            {
                return m_nBorderWidth;
            }
            set
            {
                // BorderWidth is a uint, so this test can only reject 0.
                if (value <= 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, "Invalid border width.");
                }

                m_nBorderWidth = value;
            }
        }

        /// <summary>
        /// 图形线性类型
        /// </summary>
        public MVD_DASH_STYLE BorderStyle
        {
            get
            {
                return _enBorderStyle;
            }
            set
            {
                // The check relies on the enum's numeric order: anything below SOLID or above
                // DASHDOTDOT is rejected (for example an integer cast to the enum), and every
                // value between them is accepted.
                if ((MVD_DASH_STYLE.MVD_SHAPE_BORDERSTYLE_SOLID > value) || (MVD_DASH_STYLE.MVD_SHAPE_BORDERSTYLE_DASHDOTDOT < value))
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, "Invalid border style.");
                }

                _enBorderStyle = value;
            }
        }

        /// <summary>
        /// 图形线颜色
        /// </summary>
        public MVD_COLOR BorderColor { get; set; }

        /// <summary>
        /// 图形填充颜色
        /// </summary>
        public MVD_COLOR FillColor
        {
            get
            {
                return stFillColor;
            }
            // Unlike the border width and style, the fill color is stored without any check.
            set
            {
                stFillColor = value;
            }
        }

        /// <summary>
        /// 开启/关闭交互  开启后，除显示图形外，可以产生交互行为
        /// </summary>
        public bool Interaction { get; set; }

        /// <summary>
        /// 计算图形到指定点的距离，只支持部分图形计算距离
        /// </summary>
        /// <param name="stPoint">指定点</param>
        /// <returns>计算的距离值</returns>
        public virtual float Measure(MVD_POINT_F stPoint)
        {
            // Shapes without distance support inherit this, so callers get an MvdException with
            // MVD_ERR_NOT_SUPPORT rather than a default value.
            throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to measure.");
        }

        /// <summary>
        /// 计算点到指定图形的距离，只支持部分图形计算距离
        /// </summary>
        /// <param name="stShape">指定图形</param>
        /// <returns>计算的距离值</returns>
        public virtual float Measure(CMvdShape stShape)
        {
            throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to measure.");
        }

        /// <summary>
        /// 获取外接矩形
        /// </summary>
        /// <returns>返回的外接矩形</returns>
        public virtual MVD_RECT_F GetBoundingRect()
        {
            throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to get the bounding rectangle.");
        }

        /// <summary>
        /// 设计数据(作为虚函数 让每个形状类去继承，去定义具体数据的形式，在基类统一定义，数据形式不一定)
        /// </summary>
        /// <param name="data">待设置的数据</param>
        public virtual void SetData(byte[] data)
        {
            // Shapes that support the shared binary layout override this together with GetData;
            // shapes that override neither reject both calls.
            throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to set data.");
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>返回结果数据</returns>
        public virtual byte[] GetData()
        {
            throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to get data.");
        }
    }
}
