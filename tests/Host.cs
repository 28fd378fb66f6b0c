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

    /// <summary>A save whose stages 0 to open-1 are opened, with the hero and system fields given.</summary>
    public Host Start(int open, string player, string system)
    {
        var stages = new JArray();
        for (int i = 0; i < 40; i++) stages.Add(new JObject { ["s_pop"] = i < open ? 1 : 0, ["s_Dist"] = 0 });
        Save("S_Stage.json", new JObject { ["Stagelist"] = stages }.ToString());
        Save("S_Play.json", "{\"name\":\"勇者\",\"lv\":1,\"AT\":6,\"DE\":5,\"SP\":4,\"LK\":3,\"IT\":3,\"maxHP\":30,\"HP\":30," + player + "}");
        return Save("S_system.json", "{" + system + "}");
    }

    /// <summary>The backpack field of a save: these items, then empty slots.</summary>
    public static string Bag(params int[] items)
    {
        var bag = new int[100];
        Array.Fill(bag, -1);
        items.CopyTo(bag, 0);
        return "\"HaveList\":[" + string.Join(",", bag) + "]";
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
