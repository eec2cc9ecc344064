/*
 * Part of ISPHelper holding progress and error handler fields; ISPInit clears both, so no listener
 * is attached at start.
 */
using System;

namespace BradaTia.Tool.ISP
{
    public partial class ISPHelper
	{
        private EventHandler<ISPProgressEventArgs> onProgressEvent;

        private EventHandler<ISPErrorReceivedEventArgs> onErrorHandler;

        //
        // 摘要:
        //     初始化: 尚无监测器
        private void ISPInit()
        {
            this.onProgressEvent = null;
            this.onErrorHandler = null;
        }
    }
}
