// Stand-in for the ACS master controller software (MAC), which commands the AMC door controllers
// and can't be had here. Usage:
//   dotnet run --project stubs/MasterController -- --port 4710 --mac MAC1 [--area CHILD=PARENT]... [--input DEVICEID]...
using System;
using System.Collections.Generic;
using System.Threading;

namespace Stubs {
  static class Program
  {
    static void Main(string[] args)
    {
      int port = 4710;
      string macId = "MAC1";
      var areaParents = new Dictionary<string, string>();
      var inputs = new List<string>();
      for (int i = 0; i + 1 < args.Length; i += 2) {
        switch (args[i]) {
          case "--port":
            port = int.Parse(args[i + 1]);
            break;
          case "--mac":
            macId = args[i + 1];
            break;
          case "--area":
            string[] area = args[i + 1].Split('=', 2);
            areaParents[area[0]] = area[1];
            break;
          case "--input":
            inputs.Add(args[i + 1]);
            break;
          default:
            Console.Error.WriteLine("unknown option " + args[i]);
            return;
        }
      }
      var master = new MasterController(macId, areaParents, inputs, Console.Out);
      Console.WriteLine($"Stand-in master controller {macId} listening on 127.0.0.1:{master.Start(port)}");
      Thread.Sleep(Timeout.Infinite);
    }
  }
}
