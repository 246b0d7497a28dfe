/*
 * The exception every shape throws for a rejected value or operation. It keeps the module and the
 * error code it was built with, so a caller can tell one refusal from another.
 */
using System;
namespace VisionDesigner
{
    public class MvdException : Exception
    {
        public MvdException(MVD_MODULE_TYPE enModuleType, MVD_ERROR_CODE enErrorCode)
            : this(enModuleType, enErrorCode, enErrorCode.ToString())
        {
        }

        public MvdException(MVD_MODULE_TYPE enModuleType, MVD_ERROR_CODE enErrorCode, string strMessage)
            : base(strMessage)
        {
            ModuleType = enModuleType;
            ErrorCode = enErrorCode;
        }

        /// <summary>
        /// 出错模块
        /// </summary>
        public MVD_MODULE_TYPE ModuleType { get; }

        /// <summary>
        /// 错误码
        /// </summary>
        public MVD_ERROR_CODE ErrorCode { get; }
    }
}
