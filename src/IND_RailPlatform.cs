/*
 * Exposes Draw and three query methods as instance methods that forward to the matching methods on
 * the shared proxy object, which is bound when the class is first initialized.
 */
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
        /// <summary>
        /// Invoke passes null as the argument list, so the proxy method must take no parameters,
        /// and its return value is discarded.
        /// </summary>
        public void Draw() {
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }
        public void GetLogicalNames() {
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }
        public void GetOutputParameters() {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }
        public void GetInputParameters() {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }
    }
}
