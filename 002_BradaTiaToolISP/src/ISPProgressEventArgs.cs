/*
 * Carries one progress notification to handlers: an event type and a current value, both fixed at
 * construction and then read-only.
 */
using System;

namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     下载进度状态通知器
    public class ISPProgressEventArgs: EventArgs
    {
        private ISPProgressEventType eventType;
        public ISPProgressEventType EventType { get { return this.eventType; } }

        private long current = 0;
        public long Current { get { return this.current; } }

        public ISPProgressEventArgs(ISPProgressEventType type, long currentProgress)
        {
        	this.eventType = type;
        	this.current = currentProgress;
        }
    }
}
