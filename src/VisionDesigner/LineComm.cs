/*
 * Line record, with the shared header followed by the line geometry, sent between processes as one
 * fixed block.
 */
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    //直线
    /* 可视化跨进程调用结构体，结构体尺寸不能超过1024字节 */
    /* 在定义双方通信的结构体变量时，变量顺序必须一致 */
    internal struct LineComm
    {
        internal HeadCommon headComm;  //基本信息

        internal LineCommon dataComm;  //创建区域相关属性值
    }
}
