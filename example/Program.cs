using RennoFen.Retail.Video;
using System;

namespace RennoFen.Retail.Video.Example
{
    /// <summary>
    /// Lists the cameras, prints the opened frame size and, given a camera name, switches to it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example; the first argument, if any, names the camera to switch to.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                var service = VideoDeviceService.GetInstance();
                for (var i = 0; i < service.VideoDevices.Count; i++)
                {
                    Console.WriteLine(service.VideoDevices[i].Name);
                }
                Console.WriteLine(service.VideoSource.VideoResolution.FrameSize);
                if (args.Length > 0)
                {
                    service.ResetVideoCaptureDevice(args[0]);
                    Console.WriteLine(service.VideoSource.VideoResolution.FrameSize);
                }
                return 0;
            }
            catch (ApplicationException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
