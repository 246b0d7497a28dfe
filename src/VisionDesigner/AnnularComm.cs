/*
 * Ring record, header first and then ring geometry; without a layout attribute, a C# struct still
 * lays its fields out in declaration order.
 */
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    //圆环
    /* 可视化跨进程调用结构体，结构体尺寸不能超过1024字节 */
    /* 在定义双方通信的结构体变量时，变量顺序必须一致 */
    internal struct AnnularComm
    {
        internal HeadCommon headComm;  //基本信息

        internal AnnularCommon dataComm;  //创建区域相关属性值
    }
}
