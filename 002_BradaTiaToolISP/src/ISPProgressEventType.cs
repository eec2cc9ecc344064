/*
 * Progress kinds; Writing is an alias with DownloadBar_Event's value.
 */
namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     下载进度事件类型
    public enum ISPProgressEventType
    {
        FileLoadingBar_Event,
        DownloadBar_Event,
        Writing = DownloadBar_Event,
        Verifying
    }
}
