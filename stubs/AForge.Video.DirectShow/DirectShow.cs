// Stand-in for the AForge.Video.DirectShow library, which the NuGet registry here does not serve, and
// for the cameras that DirectShow would list, which these machines lack. The cameras come from the
// environment variable VIDEO_DEVICES, written "Name=WxH,WxH;Other name=WxH"; only the members that
// the library and its example call are here.
using System;
using System.Drawing;
using System.Linq;

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// Device categories that a FilterInfoCollection lists.
    /// </summary>
    public static class FilterCategory
    {
        /// <summary>
        /// Video capture devices.
        /// </summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    /// <summary>
    /// One listed device: its name and the moniker that opens it.
    /// </summary>
    public class FilterInfo
    {
        /// <summary>
        /// Lists a device.
        /// </summary>
        public FilterInfo(string name, string monikerString)
        {
            this.Name = name;
            this.MonikerString = monikerString;
        }

        /// <summary>
        /// The device's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Opens the device through VideoCaptureDevice; here it is the camera's VIDEO_DEVICES entry.
        /// </summary>
        public string MonikerString { get; }
    }

    /// <summary>
    /// The cameras in VIDEO_DEVICES, read when the collection is made.
    /// </summary>
    public class FilterInfoCollection
    {
        private readonly FilterInfo[] items;

        /// <summary>
        /// Lists the devices of the category; cameras are the only devices here.
        /// </summary>
        public FilterInfoCollection(Guid category)
        {
            var devices = Environment.GetEnvironmentVariable("VIDEO_DEVICES") ?? "";
            this.items = devices.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => new FilterInfo(entry.Split('=')[0], entry))
                .ToArray();
        }

        /// <summary>
        /// The number of devices.
        /// </summary>
        public int Count
        {
            get { return this.items.Length; }
        }

        /// <summary>
        /// The device at the index.
        /// </summary>
        public FilterInfo this[int index]
        {
            get { return this.items[index]; }
        }
    }

    /// <summary>
    /// A frame size that a camera offers.
    /// </summary>
    public class VideoCapabilities
    {
        /// <summary>
        /// Describes a frame size.
        /// </summary>
        public VideoCapabilities(Size frameSize)
        {
            this.FrameSize = frameSize;
        }

        /// <summary>
        /// Width and height of a frame.
        /// </summary>
        public Size FrameSize { get; }
    }

    /// <summary>
    /// A camera opened from a moniker, offering its sizes in the order that VIDEO_DEVICES gives.
    /// </summary>
    public class VideoCaptureDevice
    {
        /// <summary>
        /// Opens the camera whose MonikerString is given.
        /// </summary>
        public VideoCaptureDevice(string deviceMoniker)
        {
            this.VideoCapabilities = deviceMoniker.Substring(deviceMoniker.IndexOf('=') + 1)
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(size => size.Split('x'))
                .Select(size => new VideoCapabilities(new Size(int.Parse(size[0]), int.Parse(size[1]))))
                .ToArray();
        }

        /// <summary>
        /// The frame sizes the camera offers.
        /// </summary>
        public VideoCapabilities[] VideoCapabilities { get; }

        /// <summary>
        /// The frame size the camera is set to.
        /// </summary>
        public VideoCapabilities VideoResolution { get; set; }
    }
}
