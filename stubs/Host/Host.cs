// Stands in for the CAD host: loads the subassembly's assembly, creates the subassembly by name
// and makes the named calls on it in order. It catches nothing.
using System;
using System.Reflection;

namespace Host {
    static class Program {
        static void Main(string[] args) {
            Assembly assem = Assembly.LoadFrom(args[0]);
            object subassembly = Activator.CreateInstance(assem.GetType("Subassembly.IND_RailPlatform", true));
            for (int i = 1; i < args.Length; i++) {
                subassembly.GetType().GetMethod(args[i]).Invoke(subassembly, null);
            }
        }
    }
}
