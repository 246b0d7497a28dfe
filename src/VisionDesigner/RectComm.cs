/*
 * Packs the shared header and the rectangle-box geometry into one record for cross-process
 * visualization calls.
 */
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    //矩形
    /* 可视化跨进程调用结构体，结构体尺寸不能超过1024字节 */
    /* 在定义双方通信的结构体变量时，变量顺序必须一致 */
    internal struct RectComm
    {
        internal HeadCommon headComm;  //基本信息

        internal RectBoxCommon dataComm;  //创建区域相关属性值
    }
}
