/*
 * Wraps the native videoDll functions for the local camera and for drawing encoded frames, keeping
 * all state in static fields. For capture, StartCaptureVideo hands OnVideoProc to the DLL, which
 * calls it with a frame pointer and a pointer to the frame length; the frame is copied into a
 * managed array and passed to OnVideo subscribers. For drawing, the first DrawVideo call
 * initializes drawing on the handle it receives, and the flag stays set until Close. Frames are
 * fixed at 160 by 120.
 */
using System.Runtime.InteropServices;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    public class VideoDevice2
    {
        #region private

        /// <summary>
        /// 采集的每张图片的大小，写死，160*120
        /// </summary>
        private static Size s_PicSize = new Size(160, 120);
        #endregion

        #region native

        [DllImport("videoDll", EntryPoint = "InitMyDirectDraw")]
        private static extern bool InitMyDirectDraw(IntPtr hWnd, int videoCode, int nWidth2, int nHeight2);

        [DllImport("videoDll", EntryPoint = "StartVideoCapture")]
        private static extern bool StartVideoCapture(int videoCode, IntPtr hWnd, Win32APIs.RECT cltRect, int nWidth2, int nHeight2, int nByteSPC2, VideoCaptureFromDllEventHandler videoCapturedProc);

        [DllImport("videoDll", EntryPoint = "DrawEncodeVideo")]
        private static extern bool DrawEncodeVideo(int nChan, Win32APIs.RECT rect, IntPtr encodeVideo, int nLength);

        [DllImport("videoDll", EntryPoint = "StopVideoCapture")]
        private static extern bool StopVideoCapture();

        #endregion

        #region encode

        //目前以下两种编码格式
        //VIDEO_DRAW_RGB24          = 0,
        //VIDEO_DRAW_CapYUYV        = 1,

        public static readonly int VideoEncode = 1;

        #endregion

        /// <summary>
        /// 是否已经初始化过播放窗口
        /// </summary>
        static bool s_hasInitedDraw = false;

        /// <summary>
        /// 初始化播放窗口
        /// </summary>
        /// <param name="hwnd2DrawVideo"></param>
        private static void InitVideoDirectDraw(IntPtr hwnd2DrawVideo)
        {
            InitMyDirectDraw(hwnd2DrawVideo, VideoEncode, s_PicSize.Width, s_PicSize.Height);
        }

        /// <summary>
        /// 将视频数据流画到指定的句柄上
        /// </summary>
        /// <param name="hwnd2DrawOn">指定的句柄</param>
        /// <param name="videoData">视频数据</param>
        public static void DrawVideo(IntPtr hwnd2DrawOn, byte[] videoData)
        {
            // Initialization runs once per Close cycle, on whichever handle arrives first; later
            // calls with another handle do not initialize again.
            if (!s_hasInitedDraw)
            {
                InitVideoDirectDraw(hwnd2DrawOn);
                s_hasInitedDraw = true;
            }

            // The native call takes a pointer, so the frame is copied into unmanaged memory, which
            // is freed as soon as the draw call returns.
            IntPtr encodeVideoBuf = Marshal.AllocHGlobal(videoData.Length);
            Marshal.Copy(videoData, 0, encodeVideoBuf, videoData.Length);

            // The target rectangle is the fixed picture size placed at the origin.
            Win32APIs.RECT cltRect = new Win32APIs.RECT();
            cltRect.left = 0;
            cltRect.top = 0;
            cltRect.right = s_PicSize.Width;
            cltRect.bottom = s_PicSize.Height;

            DrawEncodeVideo(1, cltRect, encodeVideoBuf, videoData.Length);
            Marshal.FreeHGlobal(encodeVideoBuf);
        }

        #region public
        private delegate void VideoCaptureFromDllEventHandler(IntPtr szVideo, IntPtr nVideoLen);
        public delegate void VideoEventHandler(byte[] videoData);

        private static VideoEventHandler s_onVideo;
        public static event VideoEventHandler OnVideo
        {
            // Synchronized on a static accessor locks on the type, so concurrent subscribe and
            // unsubscribe calls cannot lose each other's change to the delegate.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { s_onVideo += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { s_onVideo -= value; }
        }

        /// <summary>
        /// 是否正在进行视频采集
        /// </summary>
        public static bool S_isCapturing
        {
            get { return s_isCapturing; }
        }
        static bool s_isCapturing = false;

        /// <summary>
        /// 打开本机视频采集设备并将采集到的数据显示在窗口
        /// </summary>
        public static void StartCaptureVideo(IntPtr hwnd2DrawSrcVideo)
        {
            const int BytesPerDeviceCapResult = 286720;

            // The flag is set before the native start and reported by S_isCapturing;
            // StopCaptureVideo and Close clear it.
            s_isCapturing = true;
            Win32APIs.RECT cltRect = new Win32APIs.RECT();
            cltRect.left = 0;
            cltRect.top = 0;
            cltRect.right = s_PicSize.Width;
            cltRect.bottom = s_PicSize.Height;

            // Kept in a static field so the delegate stays reachable while the DLL holds its
            // function pointer. A delegate referenced only by this call could be garbage
            // collected, and the DLL's later callback would then have no target.
            _onVideoCaptureFromDll = new VideoCaptureFromDllEventHandler(OnVideoProc);

            StartVideoCapture(VideoEncode, hwnd2DrawSrcVideo, cltRect, s_PicSize.Width, s_PicSize.Height, BytesPerDeviceCapResult,
                _onVideoCaptureFromDll);
        }

        static VideoCaptureFromDllEventHandler _onVideoCaptureFromDll;

        /// <summary>
        /// videoLength points to an int holding the byte count, which is read first to size the
        /// managed copy. Subscribers get this new array rather than the native buffer.
        /// </summary>
        static void OnVideoProc(IntPtr video, IntPtr videoLength)
        {
            int[] cnt = new int[1];
            Marshal.Copy(videoLength, cnt, 0, 1);
            int nCapSize = cnt[0];
            byte[] szSendVideo = new byte[nCapSize];
            Marshal.Copy(video, szSendVideo, 0, nCapSize);
            if (s_onVideo != null) s_onVideo(szSendVideo);
        }

        /// <summary>
        /// 关闭摄像头采集
        /// </summary>
        public static void StopCaptureVideo()
        {
            s_isCapturing = false;
            StopVideoCapture();
        }

        /// <summary>
        /// 关闭视频连接
        /// </summary>
        public static void Close()
        {
            // Unlike StopCaptureVideo, this also clears the draw flag, so the next DrawVideo
            // initializes drawing again, possibly on a different handle.
            s_hasInitedDraw = false;
            s_isCapturing = false;
            StopVideoCapture();
        }
        #endregion
    }
}
