using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProxyLoadingTests : IDisposable {
    /// <summary>
    /// The built files are looked up four folders above the test binaries; if they are absent,
    /// every test fails in the constructor's copies.
    /// </summary>
    static readonly string BuildOutput = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48"));
    const string ProxyDll = "67d35e21a3064e5d9c0ca8882cc77c30_Proxy.dll";

    // The host and its template in one folder, the subassembly in another, as the host keeps them.
    readonly string hostDir = Directory.CreateTempSubdirectory().FullName;
    readonly string subassemblyDir = Directory.CreateTempSubdirectory().FullName;

    public ProxyLoadingTests() {
        File.Copy(Path.Combine(BuildOutput, "Host.exe"), Path.Combine(hostDir, "Host.exe"));
        File.Copy(Path.Combine(BuildOutput, "ProxyDllTemplate.tpl"), Template);
        File.Copy(Path.Combine(BuildOutput, "IND_RailPlatform.dll"), Path.Combine(subassemblyDir, "IND_RailPlatform.dll"));
    }

    public void Dispose() {
        Directory.Delete(hostDir, true);
        Directory.Delete(subassemblyDir, true);
    }

    string Template => Path.Combine(hostDir, "ProxyDllTemplate.tpl");
    string Dll => Path.Combine(subassemblyDir, ProxyDll);

    (int ExitCode, string Output) Run(params string[] calls) {
        var start = new ProcessStartInfo("mono") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(hostDir, "Host.exe"));
        start.ArgumentList.Add(Path.Combine(subassemblyDir, "IND_RailPlatform.dll"));
        foreach (var call in calls) start.ArgumentList.Add(call);
        using var process = Process.Start(start)!;
        // Stderr is read asynchronously while stdout is read to the end, so a full stderr pipe
        // cannot stall the child while stdout is drained.
        var error = process.StandardError.ReadToEndAsync();
        string output = process.StandardOutput.ReadToEnd() + error.Result;
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    [Fact]
    public void FirstLoadCompilesTheProxyBesideTheSubassemblyAndForwardsEachCall() {
        var (exitCode, output) = Run("Draw", "GetLogicalNames", "GetInputParameters", "GetOutputParameters");

        Assert.Equal(0, exitCode);
        // Stripping this suffix from each output line must leave exactly the call names in order,
        // so every call is proven forwarded once.
        string filledIn = " reached proxy IND_RailPlatform (67d35e21a3064e5d9c0ca8882cc77c30.xaml, version 13.3.854.0)";
        Assert.Equal(new[] { "Draw", "GetLogicalNames", "GetInputParameters", "GetOutputParameters" },
            Array.ConvertAll(output.Split('\n', StringSplitOptions.RemoveEmptyEntries), line => line.Replace(filledIn, "")));
        Assert.True(File.Exists(Dll));
        Assert.False(File.Exists(Path.Combine(hostDir, ProxyDll)));
    }

    [Fact]
    public void OnlyATemplateWrittenAfterTheDllRebuildsIt() {
        Run("Draw");
        File.WriteAllText(Template, File.ReadAllText(Template).Replace("reached proxy", "reached rebuilt proxy"));

        // With equal timestamps the template is not newer, so the stale DLL is loaded and the old
        // text still prints; one minute later forces a rebuild.
        File.SetLastWriteTime(Template, File.GetLastWriteTime(Dll));
        Assert.StartsWith("Draw reached proxy", Run("Draw").Output);

        File.SetLastWriteTime(Template, File.GetLastWriteTime(Dll).AddMinutes(1));
        Assert.StartsWith("Draw reached rebuilt proxy", Run("Draw").Output);
    }

    [Fact]
    public void ADllWithoutTemplateLoadsNothingAndCallsFail() {
        Run("Draw");
        File.Delete(Template);

        var (exitCode, output) = Run("Draw");

        // The host catches nothing, so the exception ends the process with a nonzero code.
        Assert.NotEqual(0, exitCode);
        Assert.Contains("NullReferenceException", output);
    }

    [Fact]
    public void ATemplateThatFailsToCompileLeavesNoDllAndTheTypeFailsToInitialize() {
        // An empty placeholder DLL with an older timestamp makes the template look newer and
        // forces a compile.
        File.WriteAllText(Dll, "");
        File.WriteAllText(Template, "not C#");
        File.SetLastWriteTime(Template, File.GetLastWriteTime(Dll).AddMinutes(1));

        var (exitCode, output) = Run("Draw");

        Assert.NotEqual(0, exitCode);
        Assert.Contains("TypeInitializationException", output);
        Assert.Contains("Failed to compile assembly from source!", output);
        // Even the placeholder is gone after the failed compile.
        Assert.False(File.Exists(Dll));
    }
}
