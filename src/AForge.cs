/*
 * Enumerates the DirectShow video input devices once at construction and opens the first one as
 * the current capture source, choosing the first capability whose frame width is 640 and otherwise
 * the first capability listed. Callers read the device list and current source through the two
 * properties. ResetVideoCaptureDevice later swaps the source for a named device from the same
 * list, using the same resolution rule.
 */
using AForge.Video.DirectShow;
using System;

namespace RennoFen.Retail.Video
{
    public class AForge
    {
        /// <summary>
        /// Filled once in the constructor and never refreshed, so a reset can only pick devices
        /// that were present at construction.
        /// </summary>
        private FilterInfoCollection videoDevices;
        private VideoCaptureDevice videoSource;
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
        public AForge()
        {
            try
            {
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                if (videoDevices.Count == 0)
                    throw new ApplicationException("No local capture devices");
                // Both branches open device index 0, so with several cameras the first enumerated
                // one is used until a reset selects another.
                if (videoDevices.Count > 1)
                {
                    videoSource = new VideoCaptureDevice(videoDevices[0].MonikerString);
                    // Default to the first capability, then prefer width 640: for widths 320, 640
                    // and 1280 the loop picks 640; for 320 and 1280 it keeps 320. An empty
                    // capability list throws here and reaches the catch.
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
                // Every failure, including the no-device case, comes out as an
                // ApplicationException carrying only the original message.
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
                // Exact, case-sensitive name match; the first matching device wins, and if none
                // matches, videoSource keeps its current value.
                if (videoDevices[i].Name == deviceName)
                {
                    var source = new VideoCaptureDevice(videoDevices[i].MonikerString);
                    source.VideoResolution = source.VideoCapabilities[0];
                    foreach (var videoCapability in source.VideoCapabilities)
                    {
                        if (videoCapability.FrameSize.Width == 640)
                        {
                            source.VideoResolution = videoCapability;
                            break;
                        }
                    }
                    // Assigned only after the resolution is chosen; only the reference is
                    // replaced. An exception from VideoCapabilities[0] in this method is not
                    // caught.
                    videoSource = source;
                    break;
                }
            }
        }
    }
}
