/*
 * Checks the AForge wrapper against cameras set in VIDEO_DEVICES. Each test writes the variable,
 * then builds a fresh AForge, which reads it while being constructed. The tests assert the device
 * list, the opened camera's sizes, the chosen resolution, failures as ApplicationException, and
 * switching by name.
 */
using System;
using System.Drawing;
using Xunit;

// Every test sets the process-wide VIDEO_DEVICES, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennoFen.Retail.Video.Tests
{
    public class AForgeTests
    {
        [Fact]
        public void OpensFirstCameraAtItsFirst640WideSize()
        {
            // Front lists 640x360 before 640x480, so the expected 640x360 means the first 640-wide
            // size in listed order wins.
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Front=1280x720,640x360,640x480;Back=320x240");

            var video = new AForge();

            Assert.Equal(2, video.VideoDevices.Count);
            Assert.Equal("Front", video.VideoDevices[0].Name);
            Assert.Equal("Back", video.VideoDevices[1].Name);
            Assert.Equal(3, video.VideoSource.VideoCapabilities.Length);
            Assert.Equal(new Size(640, 360), video.VideoSource.VideoResolution.FrameSize);
        }

        [Fact]
        public void OpensAtFirstSizeWhenNone640Wide()
        {
            // Neither size is 640 wide, so the first listed size, 320x240, is expected.
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Desk=320x240,1280x720");

            Assert.Equal(new Size(320, 240), new AForge().VideoSource.VideoResolution.FrameSize);
        }

        [Fact]
        public void FailuresReachTheCallerAsApplicationException()
        {
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "");
            Assert.Equal("No local capture devices", Assert.Throws<ApplicationException>(() => new AForge()).Message);

            // The entry has nothing after '=', so the camera offers no sizes, and that must also
            // throw ApplicationException.
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Broken=");
            Assert.Throws<ApplicationException>(() => new AForge());
        }

        [Fact]
        public void ResetSwitchesOnlyToTheExactName()
        {
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", "Front=640x480;Back=320x240,640x240,640x360");
            var video = new AForge();
            var front = video.VideoSource;

            video.ResetVideoCaptureDevice("Side");
            // Neither an unknown name nor one differing only in case may replace the current
            // camera.
            video.ResetVideoCaptureDevice("back");
            Assert.Same(front, video.VideoSource);

            video.ResetVideoCaptureDevice("Back");
            Assert.Equal(3, video.VideoSource.VideoCapabilities.Length);
            Assert.Equal(new Size(640, 240), video.VideoSource.VideoResolution.FrameSize);
        }
    }
}
