/*
 * Shared value types and enums of the shape classes: float points and rectangles, RGBA colors, and
 * the shape, module, error, style and anchor enums. Range checks in the shapes compare enum
 * members by number, so the members of each such range stay consecutive and in the order the
 * checks name them. Two names of one shape share one value, so a Measure that looks for either
 * name finds the shape.
 */
using System;
namespace VisionDesigner
{
    /// <summary>
    /// 浮点点
    /// </summary>
    [Serializable]
    public struct MVD_POINT_F
    {
        public float fX;
        public float fY;

        public MVD_POINT_F(float fX, float fY)
        {
            this.fX = fX;
            this.fY = fY;
        }
    }

    /// <summary>
    /// 浮点矩形：左上角点、宽、高
    /// </summary>
    public struct MVD_RECT_F
    {
        public float fX;
        public float fY;
        public float fWidth;
        public float fHeight;
    }

    /// <summary>
    /// 颜色：红、绿、蓝、透明度(0为全透明，255为不透明)
    /// </summary>
    [Serializable]
    public struct MVD_COLOR
    {
        public int nR;
        public int nG;
        public int nB;
        public int nAlpha;

        public MVD_COLOR(int nR, int nG, int nB, int nAlpha)
        {
            this.nR = nR;
            this.nG = nG;
            this.nB = nB;
            this.nAlpha = nAlpha;
        }
    }

    /// <summary>
    /// 图形类型。0 is left to the base shape, whose tag stays at the enum default.
    /// </summary>
    public enum MVD_SHAPE_TYPE
    {
        MVD_SHAPE_CROSS_F = 1,
        MVD_SHAPE_TYPE_RECTANGLE = 2,
        MVD_SHAPE_CIRCLE_F = 3,
        MVD_SHAPE_CIRCLE = MVD_SHAPE_CIRCLE_F,
        MVD_SHAPE_LINE = 4,
        MVD_SHAPE_LINESEG_F = MVD_SHAPE_LINE,
        MVD_SHAPE_ELLIPSE = 5,
        MVD_SHAPE_ANNULARSECTOR_F = 6,
        MVD_SHAPE_COORDINATE_F = 7,
        MVD_SHAPE_TYPE_TEXT = 8,
        MVD_SHAPE_2D_POINT_SET = 9,
        MVD_SHAPE_2D_POLYLINE = 10,
        MVD_SHAPE_2D_POLYGON = 11,
        MVD_SHAPE_2D_PARALLELOGRAM = 12,
        MVD_SHAPE_CALIPER = 13,
        MVD_SHAPE_TYPE_SECTORCALIPER = 14
    }

    /// <summary>
    /// 出错模块
    /// </summary>
    public enum MVD_MODULE_TYPE
    {
        MODULE_DISPLAY = 1,
        MODULE_GRAPHICS,
        MODULE_SHAPE,
        MVD_MODULE_SHAPE,
        MVD_MODULE_COMM,
        MVD_MT_SHAPE,
        MVD_MT_COMMON
    }

    /// <summary>
    /// 错误码
    /// </summary>
    public enum MVD_ERROR_CODE
    {
        MVD_ERR_OUTLIER_PARAM = 1,
        MVD_ERR_NOT_SUPPORT,
        MVD_ERR_WRONG_SHAPETYPE,
        MVD_ERR_INVALID_PARAM,
        MVD_ERR_NULL_POINTER,
        MVD_ERR_NULL_REFERENCE,
        MVD_ERR_SHAPE_PARAM_WOEH,
        MVD_ERR_SHAPE_PARAM_NOT_SUPPORT,
        MVD_ERR_SHAPE_PARAM_MISMATCH,
        MVD_ERR_GRAPHICS_PARA_ILLEGAL,
        MVD_ERR_GRAPHICS_SIZE_ILLEGAL,
        MVD_ERR_GRAPHICS_SHAPETYPE_ERROR,
        MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER,
        MVD_ERROR_SHAPE_PARAM_ERROR,
        MVD_ERROR_SHAPE_PARAM_INVALID,
        MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT,
        MVD_ERROR_SHAPE_NOT_SUPPORT
    }

    /// <summary>
    /// 线型，从实线到双点划线
    /// </summary>
    public enum MVD_DASH_STYLE
    {
        MVD_SHAPE_BORDERSTYLE_SOLID = 0,
        MVD_SHAPE_BORDERSTYLE_DASHDOTDOT = 1
    }

    /// <summary>
    /// 箭头方向：无，然后从向右到双向
    /// </summary>
    public enum MVD_ARROW_DIRECTION
    {
        MVD_ARROW_DIRECTION_NONE = 0,
        MVD_ARROW_DIRECTION_RIGHT = 1,
        MVD_ARROW_DIRECTION_BOTH = 2
    }

    /// <summary>
    /// 扇形卡尺箭头方向，从向左到双向
    /// </summary>
    public enum MVD_SECTORCALIPER_ARROW_DIRECTION
    {
        MVD_SECTORCALIPER_ARROW_DIRECTION_LEFT = 0,
        MVD_SECTORCALIPER_ARROW_DIRECTION_BOTH = 1
    }

    /// <summary>
    /// 线箭头类型，从无到线段
    /// </summary>
    public enum MVD_LINE_ARROW_TYPE
    {
        MVD_LINE_ARROW_NONE = 0,
        MVD_LINE_ARROW_SEGMENT = 1
    }

    /// <summary>
    /// 线段贯穿类型，从无到行
    /// </summary>
    public enum MVD_LINE_THROUGH_TYPE
    {
        MVD_LINE_THROUGH_NONE = 0,
        MVD_LINE_THROUGH_ROW = 1
    }

    /// <summary>
    /// 文本对齐方式，从左到右
    /// </summary>
    public enum MVD_TEXT_ALIGNMENT
    {
        MVD_TEXT_ALIGNMENT_LEFT = 0,
        MVD_TEXT_ALIGNMENT_CENTER = 1,
        MVD_TEXT_ALIGNMENT_RIGHT = 2
    }

    /// <summary>
    /// 文本锚点类型；未定义的类型不能用于文本位置
    /// </summary>
    public enum MVDTextPositionType
    {
        MVDTPT_Undefined = 0,
        MVDRS_Center = 1
    }
}
