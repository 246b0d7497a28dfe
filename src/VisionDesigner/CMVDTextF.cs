/*
 * Holds a text label for drawing: an anchor point with an anchor kind, the string, the font face
 * and width, an alignment and a rotation angle. MVDTextPosition carries the anchor and refuses the
 * undefined kind. The label's CenterX and CenterY work only when the anchor kind is center. The
 * setters require content of 1 to 4095 characters, a font face of 1 to 31, a non-zero font width,
 * an angle in [-180, 180] and an alignment from left to right; the constructors assign through
 * these setters, so they obey the same limits.
 */
using System;

namespace VisionDesigner
{
    [Serializable]
    public class MVDTextPosition
    {
        /// <summary>
        /// The default position is center-anchored at the origin.
        /// </summary>
        public MVDTextPosition()
        {
            this.X = 0; 
            this.Y = 0; 
            this.Type = MVDTextPositionType.MVDRS_Center;
        }

        /// <summary>
        /// The type passes through the Type setter, so an undefined kind throws here.
        /// </summary>
        public MVDTextPosition(float x,float y, MVDTextPositionType type)
        {
            this.X = x;
            this.Y = y;
            this.Type = type;
        }

        public float X { get; set; }
        public float Y { get; set; }

        private MVDTextPositionType m_enType;
        public MVDTextPositionType Type
        {
            get { return m_enType; }
            set
            {
                // Only the undefined member is rejected; no range of integer values is checked.
                if (value == MVDTextPositionType.MVDTPT_Undefined)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, "Invalid text position type.");
                }
                m_enType = value;
            }
        }
    }

    [Serializable]
    public class CMvdTextF : CMvdShape, ICloneable
    {
        /// <summary>
        /// This internal default fills every field with placeholder content, a font width of 12 and
        /// the Arial face, all of which satisfy the setters.
        /// </summary>
        internal CMvdTextF():base()
        {
            this.Position = new MVDTextPosition();
            this.Angle = 0; 
            this.Content = "MvRender OCX";
            this.FontWidth=12;
            this.FontFaceName="Arial";
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT;
        }

        public CMvdTextF(float fCenterX,float fCenterY,string strContent)
        {
            // Repeats the Content setter's limits, so an invalid string throws before Position is
            // built; a string of 4096 or more characters is refused.
            if(null == strContent || strContent.Length == 0 || strContent.Length >= 4096)
            {
                 throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
            }
            this.Position = new MVDTextPosition(fCenterX, fCenterY, MVDTextPositionType.MVDRS_Center);
            this.Content = strContent; 
            this.Angle = 0; 
            this.FontWidth = 12;
            this.FontFaceName = "Arial";
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT; 
        }

        /// <summary>
        /// Lets the caller choose the anchor kind; with any kind other than center, CenterX and
        /// CenterY throw, so read Position.X and Position.Y instead.
        /// </summary>
        public CMvdTextF(float fX,float fY,MVDTextPositionType enType,string strContent)
        {
            if (null == strContent || strContent.Length == 0 || strContent.Length >= 4096)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
            }
            this.Position = new MVDTextPosition(fX, fY, enType);
            this.Content = strContent; 
            this.Angle = 0; 
            this.FontWidth = 12;
            this.FontFaceName = "Arial";
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT; 
        }

        /// <summary>
        /// A null argument throws NullReferenceException at the type check, and an object that
        /// reports the text type without being a CMvdTextF throws InvalidCastException at the cast.
        /// </summary>
        public CMvdTextF(CMvdShape refShape)
        {
            if (MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT);
            }

            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT;
            this.ShapeName = refShape.ShapeName;
            this.BorderWidth = refShape.BorderWidth;
            this.BorderStyle = refShape.BorderStyle;
            this.BorderColor = refShape.BorderColor;
            this.FillColor = refShape.FillColor;
            this.Interaction = refShape.Interaction;
            CMvdTextF refText = (CMvdTextF)refShape;
            // Builds a new MVDTextPosition so that moving the copy's anchor leaves the source's
            // anchor where it is.
            this.Position = new MVDTextPosition(refText.Position.X, refText.Position.Y, refText.Position.Type);
            this.Angle = refText.Angle;
            this.Content = refText.Content;
            this.FontFaceName = refText.FontFaceName;
            this.FontWidth = refText.FontWidth;
            this.Alignment = refText.Alignment;
        }

        public CMvdTextF(CMvdTextF refText)
        {
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_TYPE_TEXT;
            this.ShapeName = refText.ShapeName;
            this.BorderWidth = refText.BorderWidth;
            this.BorderStyle = refText.BorderStyle;
            this.BorderColor = refText.BorderColor;
            this.FillColor = refText.FillColor;
            this.Interaction = refText.Interaction;
            this.Position = new MVDTextPosition(refText.Position.X, refText.Position.Y, refText.Position.Type);
            this.Angle = refText.Angle;
            this.Content = refText.Content;
            this.FontFaceName = refText.FontFaceName;
            this.FontWidth = refText.FontWidth;
            this.Alignment = refText.Alignment;
        }
        #region User Interface
        /// <summary>
        /// MemberwiseClone copies the Position reference, so the clone and the original share one
        /// MVDTextPosition; changing Position.X on either object moves both until one of them is
        /// given a new Position.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Both get and set go through Position and throw unless its Type is center; set
        /// Position.Type to center first to use this property on a label anchored another way.
        /// </summary>
        public float CenterX
        {
            get
            {
                if (MVDTextPositionType.MVDRS_Center != this.Position.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, "Current text position type is not center.");
                }
                return this.Position.X;
            }
            set
            {
                if (MVDTextPositionType.MVDRS_Center != this.Position.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, "Current text position type is not center.");
                }
                this.Position.X = value;
            }
        }
        public float CenterY
        {
            get
            {
                if (MVDTextPositionType.MVDRS_Center != this.Position.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, "Current text position type is not center.");
                }
                return this.Position.Y;
            }
            set
            {
                if (MVDTextPositionType.MVDRS_Center != this.Position.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, "Current text position type is not center.");
                }
                this.Position.Y = value;
            }
        }

        public MVDTextPosition Position{ get; set;}

        /// <summary>
        /// The check compares underlying integers, so it assumes the valid members run
        /// consecutively from LEFT to RIGHT.
        /// </summary>
        private MVD_TEXT_ALIGNMENT m_Alignment = MVD_TEXT_ALIGNMENT.MVD_TEXT_ALIGNMENT_CENTER;
        public MVD_TEXT_ALIGNMENT Alignment
        {
            get { return m_Alignment; }
            set
            {
                if (value < MVD_TEXT_ALIGNMENT.MVD_TEXT_ALIGNMENT_LEFT ||
                     value > MVD_TEXT_ALIGNMENT.MVD_TEXT_ALIGNMENT_RIGHT
                    )
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM);
                }
                this.m_Alignment = value;
            }
        }

        private UInt32 m_nFontWidth;
        public UInt32 FontWidth
        {
            get { return m_nFontWidth; }
            set
            {
                // For an unsigned value this test catches only zero.
                if (value <= 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                this.m_nFontWidth = value;
            }
        }

        private string m_pcContent;
        public string Content
        {
            get { return m_pcContent; }
            set
            {
                // The limit counts UTF-16 code units via String.Length, so a surrogate pair counts
                // as two characters.
                if (null == value || value.Length <= 0 || value.Length >= 4096)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                this.m_pcContent = value;
            }
        }

        private string m_pcFontFaceName;
        public string FontFaceName
        {
            get { return m_pcFontFaceName; }
            set
            {
                // Font face names must be 1 to 31 characters long.
                if (null == value || value.Length <= 0 || value.Length >= 32)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                this.m_pcFontFaceName = value;
            }
        }

        private float m_fAngle;
        public float Angle
        {
            get { return m_fAngle; }
            set
            {
                // The range is inclusive at both ends, as in the other shapes' Angle setters.
                if (value < -180.0f || value > 180.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MT_SHAPE, MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH);
                }
                this.m_fAngle = value;
            }
        }
        #endregion
    }
}
