/*
 * Connects to the game server with websocket-sharp and hands its replies to Unity code on the main
 * thread. The library raises its message event on its own thread; there each frame's command name
 * and status byte are read and the frame is queued under a lock. A hidden GameSocketRunner object,
 * made on the first write, empties that queue every frame through handleMessages. Each reply goes
 * first to the oldest one-shot callback that send registered for its command, or else to the
 * lasting handler set by sendHandler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using WebSocketSharp;

public class GameSocket
{
    WebSocket ws;
    readonly Queue<InBoundMessage> received = new Queue<InBoundMessage>();
    /// <summary>
    /// One-shot callbacks for each command, kept in send order. A reply with that command uses up
    /// the oldest one, so two LOGIN sends that are answered in turn reach their callbacks in the
    /// same order.
    /// </summary>
    readonly Dictionary<string, List<Action<InBoundMessage>>> pending = new Dictionary<string, List<Action<InBoundMessage>>>();
    /// <summary>
    /// Lasting callbacks, at most one per command. One is used only when no one-shot callback for
    /// its command is waiting.
    /// </summary>
    readonly Dictionary<string, Action<InBoundMessage>> handlers = new Dictionary<string, Action<InBoundMessage>>();
    GameObject runner;

    public GameSocket(string url)
    {
        ws = new WebSocket(url);
        ws.Log.Output = (d, f) => { };
        ws.OnMessage += (sender, e) =>
        {
            InBoundMessage res = new InBoundMessage(e.RawData);
            res.command = res.readAscii();
            res.status = res.readByte();
            lock (received)
            {
                received.Enqueue(res);
            }
        };
        ws.OnError += (sender, e) => App.trace("Socket: " + e.Message, "red");
    }

    public void connect()
    {
        ws.Connect();
        // websocket-sharp drops a session whose first message comes while the other side is still opening it
        Thread.Sleep(50);
    }

    public WebSocket getWS()
    {
        return ws;
    }

    public void send(OutBounMessage req, Action<InBoundMessage> callback, bool onMainThread = true, int tries = 1)
    {
        // When the socket is closed, no callback is registered, so the caller's callback is never
        // called.
        if (!write(req))
        {
            return;
        }
        if (!pending.ContainsKey(req.command))
        {
            pending[req.command] = new List<Action<InBoundMessage>>();
        }
        pending[req.command].Add(callback);
    }

    public void sendHandler(OutBounMessage req, Action<InBoundMessage> callback)
    {
        handlers[req.command] = callback;
        write(req);
    }

    public void delHandler(OutBounMessage req)
    {
        handlers.Remove(req.command);
    }

    bool write(OutBounMessage req)
    {
        if (runner == null)
        {
            runner = new GameObject("GameSocket");
            runner.AddComponent<GameSocketRunner>().socket = this;
            // Kept across scene loads so that replies are still handled after a scene change.
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        if (ws.ReadyState != WebSocketState.Open)
        {
            CPlayer.erroShowing = true;
            App.showErr("Không thể kết nối tới máy chủ.");
            return false;
        }
        ws.Send(req.getBytes());
        return true;
    }

    public void handleMessages()
    {
        while (true)
        {
            InBoundMessage res;
            lock (received)
            {
                if (received.Count == 0)
                {
                    return;
                }
                // The lock is released before the callback runs, so the socket thread can keep
                // queueing. Replies that arrive during the loop are handled in the same call.
                res = received.Dequeue();
            }
            Action<InBoundMessage> callback = null;
            List<Action<InBoundMessage>> waiting;
            if (pending.TryGetValue(res.command, out waiting) && waiting.Count > 0)
            {
                callback = waiting[0];
                waiting.RemoveAt(0);
            }
            else
            {
                handlers.TryGetValue(res.command, out callback);
            }
            // An error reply still uses up the one-shot callback chosen above, but that callback
            // is not called.
            if (res.status != 0)
            {
                CPlayer.erroShowing = true;
                App.showErr(res.readString());
            }
            else if (callback != null)
            {
                callback(res);
            }
        }
    }
}

public class GameSocketRunner : MonoBehaviour
{
    public GameSocket socket;

    void Update()
    {
        socket.handleMessages();
    }
}
