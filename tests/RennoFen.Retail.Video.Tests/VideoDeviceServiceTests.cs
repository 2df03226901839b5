/*
 * Drives VideoDeviceService.GetInstance through a failed first call, a successful call and a
 * reset, with cameras from VIDEO_DEVICES.
 */
using System;
using System.Drawing;
using Xunit;

namespace RennoFen.Retail.Video.Tests
{
    public class VideoDeviceServiceTests
    {
        // The shared instance is made once per test run, so its whole life is this one test.
        [Fact]
        public void GetInstanceOpensOnceKeepsTheInstanceAndResets()
        {
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "");
            // With no cameras this throws, yet the next call still succeeds.
            Assert.Throws<ApplicationException>(() => VideoDeviceService.GetInstance());

            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Front=1280x720,640x480;Back=320x240,640x240");
            var service = VideoDeviceService.GetInstance();
            Assert.Equal(new Size(640, 480), service.VideoSource.VideoResolution.FrameSize);

            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Other=800x600");
            // The changed variable is ignored, and both cameras read first remain.
            Assert.Same(service, VideoDeviceService.GetInstance());
            Assert.Equal(2, service.VideoDevices.Count);

            service.ResetVideoCaptureDevice("Back");
            Assert.Equal(2, service.VideoSource.VideoCapabilities.Length);
            // Back also offers 640x240, but the reset here keeps its first listed size.
            Assert.Equal(new Size(320, 240), service.VideoSource.VideoResolution.FrameSize);
        }
    }
}
