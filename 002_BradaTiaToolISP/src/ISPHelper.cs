using System.IO.Ports;
using BradaTia.Tool.ISP.IntelHexFile;
using BradaTia.Tool.ISP.Devices;

namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     NXP单片机下载助手<br/>
    //     <br/>
    //     类支持功能:
    //          * 自动寻找串口
    //          * 自动配置比特率
    //          * 读取目标文件
    //          * 下载进度事件监测
    //          * 启动代码配置                  
    //     <br/>
    //     使用配置:<br/>
    //         1. 设置串口号<br/>
    //         2. 设置使用配比特率<br/>
    //         3. 设置目标文件<br/>
    //         4. 设置进度监测器 MonitorSetProgressHandler<br/>
    //         5. 设置错误监测器 MonitorSetErrorHandler<br/>
    public partial class ISPHelper
	{

        #region ISPHelper Singleton

        /// <summary>
        /// ISP 辅助类实例
        /// </summary>
        private static readonly ISPHelper instance = new ISPHelper();

        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static ISPHelper()
        {
        }

        /// <summary>
        /// Gets the sole instance of ISPHelper. 
        /// <para>
        /// Gets ISPHelper实例对象
        /// </para>
        /// </summary>
        public static ISPHelper Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Initial instance of ISPHelper class and do initial operate<br/>
        /// <br/>
        /// Constructor starts off the Task
        /// <para>
        /// 初始化ISP辅助类，并做初始化操作 <br/>
        /// <br/>
        /// 使用构建函数创建任务
        /// </para>
        /// </summary>
        private ISPHelper()
        {
            // This runs once, while the static instance field is initialized. If ISPInit throws,
            // every later access to Instance fails with a TypeInitializationException.
            ISPInit();
        }
        #endregion
    }
}
