// The phone's part: starts the app on the stand-in host in the device folder (setting
// DEVICE_FOLDER, by default ./device) and reads typed touches, one a line, from standard input.
using System;
using Android.Runtime;

namespace Device
{
    static class Program
    {
        static void Main()
        {
            var phone = new Phone(Environment.GetEnvironmentVariable("DEVICE_FOLDER") ?? "device");
            Console.Write(phone.Start());
            string line;
            while (Host.Top != null && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                Console.WriteLine("> " + line.Trim());
                Console.Write(phone.Run(line));
            }
        }
    }
}
