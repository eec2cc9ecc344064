using System;
using System.IO.Ports;
using BradaTia.Tool.ISP.IntelHexFile;
using BradaTia.Tool.ISP.Devices;
using System.Threading;

namespace BradaTia.Tool.ISP
{
    public partial class ISPHelper
	{
        #region Events handler

        //
        // 摘要:
        //     触发ISP进度监听事件
        //
        // 参数:
        //   msg:
        //     进度事件通知事件参数
        private void FireProgressEvent(ISPProgressEventArgs msg)
        {
            // The delegate is copied to a local so that a concurrent unsubscribe between the null
            // check and the call cannot cause a null call.
            EventHandler<ISPProgressEventArgs> handler = onProgressEvent;

            if (null == handler) return;

            // Called on the caller's thread, so handlers see progress in order. Windows Forms
            // handlers must marshal to the UI thread.
            handler(this, msg);
        }

        //
        // 摘要:
        //     触发ISP错误监听事件
        //
        // 参数:
        //   msg:
        //     错误事件通知事件参数
        private void FireErrorEvent(ISPErrorReceivedEventArgs msg)
        {
            EventHandler<ISPErrorReceivedEventArgs> handler = onErrorHandler;

            if (null == handler) return;

            new Thread((state)=> { handler(this, msg);}).Start();
        }

        //
        // 摘要:
        //     监控进度
        //
        // 参数:
        //   handlerFunc:
        //     处理程序
        public void MonitorSetProgressHandler(EventHandler<ISPProgressEventArgs> handlerFunc)
        {
            // Adding the same handler twice makes it run twice per event. A null handlerFunc
            // leaves the delegate unchanged.
            this.onProgressEvent += handlerFunc;
        }

        //
        // 摘要:
        //     监控错误事件
        //
        // 参数:
        //   handlerFunc:
        //     处理程序
        public void MonitorSetErrorHandler(EventHandler<ISPErrorReceivedEventArgs> handlerFunc)
        {
            this.onErrorHandler += handlerFunc;
        }

        #endregion
    }
}
