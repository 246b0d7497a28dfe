/*
 * Circle record for cross-process calls, with the shared header placed first and the circle
 * geometry after it.
 */
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    //圆
    /* 可视化跨进程调用结构体，结构体尺寸不能超过1024字节 */
    /* 在定义双方通信的结构体变量时，变量顺序必须一致 */
    internal struct CircleComm
    {
        internal HeadCommon headComm;  //基本信息

        internal CircleCommon dataComm;  //创建区域相关属性值
    }
}
