/*
 * Ellipse record carrying the shared header and the ellipse geometry; swapping these two fields
 * would shift every byte the other process reads.
 */
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    //椭圆
    /* 可视化跨进程调用结构体，结构体尺寸不能超过1024字节 */
    /* 在定义双方通信的结构体变量时，变量顺序必须一致 */
    internal struct EllipseComm
    {
        internal HeadCommon headComm;  //基本信息

        internal EllipseCommon dataComm;  //创建区域相关属性值
    }
}
