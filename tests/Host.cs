using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>Runs the built host as a process with a fresh HOME and feeds it typed commands.</summary>
public sealed class Host
{
    public readonly string Home = Directory.CreateTempSubdirectory("game-home").FullName;
    public string Out { get; private set; }
    public string Err { get; private set; }

    public string SaveDir
    {
        get { return Path.Combine(Home, ".config", "unity3d", "DefaultCompany", "Game"); }
    }

    /// <summary>Writes one save file before the run, as JSON text.</summary>
    public Host Save(string file, string json)
    {
        Directory.CreateDirectory(SaveDir);
        File.WriteAllText(Path.Combine(SaveDir, file), json);
        return this;
    }

    public JObject Saved(string file)
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(SaveDir, file)));
    }

    public Host Run(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        info.Environment["HOME"] = Home;
        using var p = Process.Start(info);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + "\n");
        p.StandardInput.Close();
        Out = p.StandardOutput.ReadToEnd();
        Err = err.Result;
        p.WaitForExit();
        return this;
    }

    /// <summary>The output of the last look.</summary>
    public string LastLook
    {
        get
        {
            var looks = Out.TrimEnd().Split("\n\n");
            return looks[looks.Length - 1];
        }
    }
}
