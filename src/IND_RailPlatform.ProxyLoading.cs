/*
 * Builds a proxy DLL when the class is first initialized by filling placeholders in a template
 * source file and compiling it, then loads that DLL and binds four of its methods by reflection.
 * The static constructor decides whether to rebuild, CompileCodes writes the assembly, and
 * InitializeMethods loads it, creating one shared instance and storing the MethodInfo fields that
 * the forwarding methods invoke.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace Subassembly {
    internal partial class IND_RailPlatform {
        static IND_RailPlatform() {
            // The DLL is looked for beside the executing assembly, while the template is looked
            // for beside the host executable, so the two folders can differ.
            string assemPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string dllFile = Path.Combine(assemPath, "67d35e21a3064e5d9c0ca8882cc77c30_Proxy.dll");
            string pluginPath = Path.GetDirectoryName(Application.ExecutablePath);
            string templatePath = Path.Combine(pluginPath, "ProxyDllTemplate.tpl");
            // A rebuild is needed when the DLL is absent, or when its last write time is earlier
            // than the template's, as with a DLL written before the template was last edited.
            bool needRecreate = false;
            if(File.Exists(dllFile) == false) {
                needRecreate = true;
            } else if (File.Exists(templatePath)) {
                DateTime dllDate = File.GetLastWriteTime(dllFile);
                DateTime tplDate = File.GetLastWriteTime(templatePath);
                if (dllDate < tplDate) {
                    needRecreate = true;
                }
            } else {
                return;
            }

            if(needRecreate) {
                // Each placeholder is replaced with a fixed class name, file name or version
                // string before compiling.
                string codes = File.ReadAllText(templatePath);
                codes = codes.Replace("%SubassemblyClassName_Proxy%", "IND_RailPlatform");
                codes = codes.Replace("%XamlFileName_Proxy%", "67d35e21a3064e5d9c0ca8882cc77c30");
                codes = codes.Replace("%Version_Proxy%", "13.3.854.0");

                string[] references = new string[]{ "System.Windows.Forms.dll"
                                                , "Microsoft.CSharp.dll"
                                                , "System.dll"};
                // The old DLL is deleted before compiling to the same path.
                if (File.Exists(dllFile)) File.Delete(dllFile);
                CompileCodes(codes, references, dllFile);
            }

            InitializeMethods(dllFile);
        }
        /// <summary>
        /// These fields are shared by all instances and are set only by InitializeMethods.
        /// </summary>
        static object _subassemblyProxy = null;
        static MethodInfo _DrawMethod = null;
        static MethodInfo _GetLogicalNamesMethod = null;
        static MethodInfo _GetInputParametersMethod = null;
        static MethodInfo _GetOutputParametersMethod = null;

        static void InitializeMethods(string dllFile) {
            try {
                Assembly assem = Assembly.LoadFrom(dllFile);
                // Passing true makes GetType throw if the type is missing, and that exception is
                // caught below, leaving the fields null.
                Type classType = assem.GetType("Autodesk.SubassemblyComposer.CivilRuntime.IND_RailPlatform", true);
                _DrawMethod = classType.GetMethod("Draw");
                _GetLogicalNamesMethod = classType.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = classType.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = classType.GetMethod("GetOutputParameters");

                _subassemblyProxy = Activator.CreateInstance(classType);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Compiles the source as a library rather than an executable, and throws
        /// ApplicationException listing every compiler error if any error is reported.
        /// </summary>
        static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath) {
            // The third argument includes debug information; the compiled assembly is written to
            // the given DLL path.
            var objCSharpCompilerParameter = new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
            objCSharpCompilerParameter.GenerateExecutable = false;
            using (var objCSharpCodeProvider = new Microsoft.CSharp.CSharpCodeProvider()) {
                var compilerResult = objCSharpCodeProvider.CompileAssemblyFromSource(objCSharpCompilerParameter, sourceCodes);
                if (compilerResult.Errors.HasErrors) {
                    throw new ApplicationException("Failed to compile assembly from source!" + Environment.NewLine + string.Join(Environment.NewLine, System.Linq.Enumerable.Cast<object>(compilerResult.Errors)));
                }
            }
        }
    }
}
