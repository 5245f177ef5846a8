// Stand-in for the proxy template that the CAD host ships: each call prints what reached the proxy.
using System;

namespace Autodesk.SubassemblyComposer.CivilRuntime {
    public class %SubassemblyClassName_Proxy% {
        static void Report(string call) {
            Console.WriteLine(call + " reached proxy %SubassemblyClassName_Proxy% (%XamlFileName_Proxy%.xaml, version %Version_Proxy%)");
        }
        public void Draw() { Report("Draw"); }
        public void GetLogicalNames() { Report("GetLogicalNames"); }
        public void GetInputParameters() { Report("GetInputParameters"); }
        public void GetOutputParameters() { Report("GetOutputParameters"); }
    }
}
