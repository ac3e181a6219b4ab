using System;
using Talvavel.SystemAPI;

namespace DeviceInfo
{
    /// <summary>
    /// Prints what the library tells of the device it runs on. Given a name, it first sets the
    /// device name to it and prints the name read back.
    /// </summary>
    class Program
    {
        static int Fail(string call)
        {
            Console.Error.WriteLine("{0} failed, error code {1}", call, Member.GetErrorCode());
            return 1;
        }

        static int Main(string[] args)
        {
            string version = "";
            Member.GetNETAPIVersion(ref version);
            Console.WriteLine("Library version: {0}", version);

            string devName = "";
            if (args.Length > 0 && Member.SetSysDevName(args[0]) == 0)
                return Fail("SetSysDevName");
            if (Member.GetSysDevName(ref devName) == 0)
                return Fail("GetSysDevName");
            Console.WriteLine(args.Length > 0 ? "Device name set, read back: {0}" : "Device name: {0}", devName);

            Guid uuid = Guid.Empty;
            if (Member.GetHALUUID(ref uuid) == 0)
                return Fail("GetHALUUID");
            Console.WriteLine("UUID: {0}", uuid);

            Member.SysInfo info = new Member.SysInfo();
            if (Member.GetSysInfo(ref info) == 0)
                return Fail("GetSysInfo");
            foreach (var field in typeof(Member.SysInfo).GetFields())
                Console.WriteLine("{0}: {1}", field.Name, field.GetValue(info));
            return 0;
        }
    }
}
