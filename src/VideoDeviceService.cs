/*
 * Keeps one process-wide DirectShow camera source, created lazily on the first GetInstance call.
 * Construction lists the video input devices, opens the first one and sets its resolution to the
 * first 640-wide capability, or else to the first capability. Callers then read the device list
 * and current source through the properties. ResetVideoCaptureDevice replaces the source with a
 * named device from the list captured at construction.
 */
using AForge.Video.DirectShow;
using System;

namespace RennoFen.Retail.Video
{
    public class VideoDeviceService
    {
        /// <summary>
        /// Null until the first GetInstance call; after that, every call returns this same object.
        /// </summary>
        private static VideoDeviceService Instance;
        private FilterInfoCollection videoDevices;
        private VideoCaptureDevice videoSource;
        /// <summary>
        /// 静态初始化
        /// </summary>
        /// <returns></returns>
        public static VideoDeviceService GetInstance()
        {
            // If the constructor throws, Instance stays null, so the next call tries the device
            // enumeration again.
            if (Instance == null)
            {
                Instance = new VideoDeviceService();
            }
            return Instance;
        }

        /// <summary>
        /// 摄像头列表
        /// </summary>
        public FilterInfoCollection VideoDevices
        {
            get
            {
                return this.videoDevices;
            }
        }
        /// <summary>
        /// 摄像头源
        /// </summary>
        public VideoCaptureDevice VideoSource
        {
            get
            {
                return this.videoSource;
            }
        }
        private VideoDeviceService()
        {
            try
            {
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                if (videoDevices.Count == 0)
                    throw new ApplicationException("No local capture devices");
                // Both branches open device index 0, so with several cameras the first enumerated
                // one is used.
                if (videoDevices.Count > 1)
                {
                    videoSource = new VideoCaptureDevice(videoDevices[0].MonikerString);
                    // Start from the first capability and switch to the first 640-wide one: for
                    // widths 320, 640 and 1280 the loop picks 640; for 320 and 1280 it keeps 320.
                    // An empty capability list throws here and is wrapped below.
                    videoSource.VideoResolution = videoSource.VideoCapabilities[0];
                    foreach (var videoCapability in videoSource.VideoCapabilities)
                    {
                        if (videoCapability.FrameSize.Width == 640)
                        {
                            videoSource.VideoResolution = videoCapability;
                            break;
                        }
                    }
                }
                else
                {
                    videoSource = new VideoCaptureDevice(videoDevices[0].MonikerString);
                    videoSource.VideoResolution = videoSource.VideoCapabilities[0];
                    foreach (var videoCapability in videoSource.VideoCapabilities)
                    {
                        if (videoCapability.FrameSize.Width == 640)
                        {
                            videoSource.VideoResolution = videoCapability;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including the no-device case, is rethrown as an
                // ApplicationException with only the original message.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 重置摄像头
        /// </summary>
        /// <param name="deviceName">摄像头名称</param>
        public void ResetVideoCaptureDevice(string deviceName)
        {
            for (var i = 0; i < this.videoDevices.Count; i++)
            {
                // Exact name match against the list captured at construction; the first match
                // wins, and if none matches, the source is left unchanged.
                if (videoDevices[i].Name == deviceName)
                {
                    var source = new VideoCaptureDevice(videoDevices[i].MonikerString);
                    // Keeps the first reported capability without the 640-width search the
                    // constructor does, so a reset device can end up with a different frame size.
                    source.VideoResolution = source.VideoCapabilities[0];
                    videoSource = source;
                    break;
                }
            }
        }
    }
}
