/*
 * Shared test harness: one game server, started when the class is first used, plus helpers that
 * reset the client engine and the server, point the client's saved settings at that server, load
 * the loading scene, and drive frames until a condition holds. Tests run one at a time, so they
 * can share this static server and the static client state.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld
{
    public static readonly GameServer server = start();

    // websocket-sharp blocks a pool thread for a while on each closed connection; two cores would starve the answers
    static GameServer start()
    {
        ThreadPool.SetMinThreads(64, 64);
        return GameServer.start(0, 7);
    }

    public static void load(string user, string pass)
    {
        // Closes the socket left by an earlier test before anything is reset.
        App.ws?.getWS().Close();
        EngineHost.Reset();
        server.reset();
        // Clears static client flags so a previous test's error or retry state does not carry
        // over.
        CPlayer.erroShowing = CPlayer.needRetryToLoadPhone = false;
        CPlayer.changed = null;
        SceneViews.registerAll();
        // Written before the scene load, so the settings are in place when it starts.
        PlayerPrefs.SetString("server", "ws://127.0.0.1:" + server.port + "/");
        PlayerPrefs.SetString("user", user);
        PlayerPrefs.SetString("pass", pass);
        SceneManager.LoadScene("LoadingScene");
    }

    public static void login(string user = "an", string pass = "123456")
    {
        load(user, pass);
        // The failure message includes the engine dump, showing what was running when the lobby
        // did not appear within the default 5 seconds.
        Assert.True(runUntil(() => find<LobbyControll>() != null), "lobby not loaded\n" + EngineHost.Dump());
        EngineHost.RunFor(0.3f);
    }

    // holds the server's answers on the socket, as a slow network does
    public static void answersLate(Action act, float seconds)
    {
        GameSocketRunner runner = find<GameSocketRunner>();
        // While the runner is disabled, answers wait on the socket for the given seconds and are
        // handled once it is enabled again.
        runner.enabled = false;
        act();
        EngineHost.RunFor(seconds);
        runner.enabled = true;
    }

    public static bool runUntil(Func<bool> done, float seconds = 5)
    {
        return EngineHost.RunUntil(done, seconds);
    }

    /// <summary>
    /// Returns everything written to Console during act, and while done is false keeps running
    /// frames on that text for up to 5 seconds. The finally restores the old writer even if act
    /// throws.
    /// </summary>
    public static string printed(Action act, Func<string, bool> done = null)
    {
        TextWriter was = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            act();
            if (done != null)
            {
                runUntil(() => done(sw.ToString()));
            }
        }
        finally
        {
            Console.SetOut(was);
        }
        return sw.ToString();
    }

    public static T find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
