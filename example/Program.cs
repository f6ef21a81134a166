// The host's part: starts the game server stand-in (or takes --server), loads the first scene, runs frames
// and carries out the user's input lines from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Order matters here: preferences are written and scene builders registered before the first
    /// scene is loaded. The loop then alternates between at most one input line and one engine
    /// frame until input ends or quit is read.
    /// </summary>
    public static void Main(string[] args)
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        // Arguments are read in pairs with leading dashes dropped from the key. For example,
        // --user a --pass yields only user=a, because an unpaired last argument is skipped; a
        // repeated key keeps its last value.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            options[args[i].TrimStart('-')] = args[i + 1];
        }
        string server;
        if (!options.TryGetValue("server", out server))
        {
            server = "ws://127.0.0.1:" + GameServer.start(0).port + "/";
        }
        PlayerPrefs.SetString("server", server);
        // A missing user or pass is stored as an empty string, so both keys always exist.
        PlayerPrefs.SetString("user", options.GetValueOrDefault("user", ""));
        PlayerPrefs.SetString("pass", options.GetValueOrDefault("pass", ""));
        SceneViews.registerAll();
        SceneManager.LoadScene("LoadingScene");

        BlockingCollection<string> lines = new BlockingCollection<string>();
        // Console reads block, so they run on a background thread that hands lines over through
        // the collection. CompleteAdding at end of input lets IsCompleted turn true once the queue
        // is drained.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            string line;
            // The 16 ms timeout keeps frames running when no input arrives.
            if (lines.TryTake(out line, 16))
            {
                Console.WriteLine("> " + line);
                if (line.Trim() == "quit")
                {
                    break;
                }
                try
                {
                    run(line);
                }
                catch (Exception e)
                {
                    // Methods invoked through reflection wrap the exceptions they throw, so the
                    // inner message is shown when there is one; any failure only prints and the
                    // loop goes on.
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            EngineHost.Frame();
        }
        // Exit ends the process even while the reader thread is still blocked on input.
        Environment.Exit(0);
    }

    static void run(string line)
    {
        List<string> words = new List<string>();
        // Quoted text becomes one word without its quotes: type Search "a b" gives the words type,
        // Search and a b.
        foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
        {
            words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Value);
        }
        if (words.Count == 0)
        {
            return;
        }
        // arg is null when the command has no second word.
        string arg = words.Count > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                EngineHost.RunFor(float.Parse(arg));
                break;
            case "show":
                Console.Write(EngineHost.Dump(arg == null ? null : find(arg)));
                break;
            case "click":
                GameObject target = find(arg);
                // An object without a Selectable makes this throw, and Main reports it as an
                // error.
                if (!target.GetComponent<Selectable>().interactable)
                {
                    Console.WriteLine(arg + " is disabled");
                }
                else if (target.GetComponent<Toggle>() != null)
                {
                    // Toggles are flipped rather than set, so clicking twice restores the old
                    // state.
                    target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
                }
                else
                {
                    target.GetComponent<Button>().onClick.Invoke();
                }
                break;
            case "type":
                // Words from the third on are joined with single spaces; a command with only the
                // path sets empty text.
                find(arg).GetComponent<InputField>().text = string.Join(" ", words.GetRange(2, words.Count - 2));
                break;
            case "choose":
                find(arg).GetComponent<Dropdown>().value = int.Parse(words[2]);
                break;
            case "call":
                string[] names = arg.Split('.');
                // For call Type.Method args, the type is looked up in the assembly that holds
                // LoadingControl, and the first live instance found is the target.
                Type type = typeof(LoadingControl).Assembly.GetType(names[0]);
                UnityEngine.Object component = UnityEngine.Object.FindObjectOfType(type);
                foreach (MethodInfo method in type.GetMethods())
                {
                    ParameterInfo[] ps = method.GetParameters();
                    // Only the name and parameter count are compared, and the first match in
                    // GetMethods order wins. Each word is converted to its parameter type, so call
                    // LobbyControll.changePage 2 passes the int 2.
                    if (method.Name == names[1] && ps.Length == words.Count - 2)
                    {
                        object[] values = new object[ps.Length];
                        for (int i = 0; i < ps.Length; i++)
                        {
                            values[i] = Convert.ChangeType(words[i + 2], ps[i].ParameterType);
                        }
                        method.Invoke(component, values);
                        return;
                    }
                }
                throw new Exception("no method " + arg);
            default:
                throw new Exception("unknown input " + words[0]);
        }
    }

    /// <summary>
    /// Looks up a live object by name or path and throws instead of returning null, so a missing
    /// object fails every command with a readable message.
    /// </summary>
    static GameObject find(string path)
    {
        GameObject obj = GameObject.Find(path);
        if (obj == null)
        {
            throw new Exception("no object " + path);
        }
        return obj;
    }
}
