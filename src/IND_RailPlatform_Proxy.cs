namespace Subassembly
{
    using Autodesk.Civil;
    using Autodesk.Civil.ApplicationServices;
    using Autodesk.AutoCAD.Interop;
    using Autodesk.AutoCAD.Interop.Common;
    using Autodesk.Civil.DatabaseServices;
    using Autodesk.Civil.DatabaseServices.Styles;
    using Autodesk.Civil.Runtime;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.DatabaseServices;
    using AeccSubassembly = Autodesk.Civil.Land.DatabaseServices.Subassembly;
    using AeccCategory = Autodesk.Civil.Land.DatabaseServices.Category;

    internal partial class IND_RailPlatform
    {
    }
}
