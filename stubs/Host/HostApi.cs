// Stands in for the CAD host's API: only the namespaces and alias types that the subassembly's
// using directives name. Nothing in them is called.
namespace Autodesk.Civil.ApplicationServices { public class StandIn { } }
namespace Autodesk.Civil.DatabaseServices.Styles { public class StandIn { } }
namespace Autodesk.Civil.Runtime { public class StandIn { } }
namespace Autodesk.Civil.Land.DatabaseServices {
    public class Subassembly { }
    public class Category { }
}
namespace Autodesk.AutoCAD.Interop.Common { public class StandIn { } }
namespace Autodesk.AutoCAD.Geometry { public class StandIn { } }
namespace Autodesk.AutoCAD.DatabaseServices { public class StandIn { } }
