/*
 * Checks the binary message format by round trip and by exact bytes, then checks socket delivery
 * against the live test server. Answers to plain requests go to the waiting callbacks in send
 * order, and a handler keeps getting pushes until it is deleted.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

public class WireTests
{
    [Fact]
    public void everyWriteIsReadBackInOrder()
    {
        OutBounMessage o = new OutBounMessage("UTIL.TEST");
        // The read side first returns "UTIL.TEST" as ascii, so addHead writes the command name
        // ahead of the body.
        o.addHead();
        o.writeByte(200);
        o.writeShort(-2);
        o.writeInt(-123456789);
        o.writeLong(9876543210123L);
        o.writeAcii("zone.1.12");
        o.writeString("Đập trúng cái hũ 20k");
        o.writeString("");
        InBoundMessage i = new InBoundMessage(o.getBytes());
        Assert.Equal("UTIL.TEST", i.readAscii());
        Assert.Equal(200, i.readByte());
        Assert.Equal(-2, i.readShort());
        Assert.Equal(-123456789, i.readInt());
        Assert.Equal(9876543210123L, i.readLong());
        Assert.Equal("zone.1.12", i.readAscii());
        Assert.Equal("Đập trúng cái hũ 20k", i.readString(false));
        Assert.Equal("", i.readStrings(false));
        // With no addHead, only the body is written. Ascii "hi" becomes a two-byte big-endian
        // length 0,2 followed by the characters. The int 1 takes four big-endian bytes and the
        // long 2 takes eight.
        OutBounMessage raw = new OutBounMessage("");
        raw.writeAcii("hi");
        raw.writeInt(1);
        raw.writeLong(2);
        Assert.Equal(new byte[] { 0, 2, (byte)'h', (byte)'i', 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 2 }, raw.getBytes());
    }

    static OutBounMessage login(string user, string pass)
    {
        OutBounMessage req = new OutBounMessage("LOGIN");
        req.addHead();
        req.writeAcii(user);
        req.writeString(pass);
        // Sends the user name as ascii and the password as a string, the two encodings checked
        // above.
        return req.getReq();
    }

    [Fact]
    public void answersReachTheOldestPendingCallbackOnTheMainThread()
    {
        TestWorld.login();
        List<string> names = new List<string>();
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        bool onMain = true;
        // Both requests go out before either answer arrives, so names ends as an, binh only if
        // answers reach callbacks in send order. The first long of each answer is skipped to reach
        // the name.
        App.ws.send(login("an", "123456"), res => { onMain &= Thread.CurrentThread.ManagedThreadId == mainThread; res.readLong(); names.Add(res.readAscii()); });
        App.ws.send(login("binh", "654321"), res => { res.readLong(); names.Add(res.readAscii()); });
        Assert.True(TestWorld.runUntil(() => names.Count == 2));
        Assert.Equal(new[] { "an", "binh" }, names);
        Assert.True(onMain);
    }

    [Fact]
    public void pushesReachTheHandlerUntilItIsDeleted()
    {
        TestWorld.login();
        List<long> chips = new List<long>();
        OutBounMessage req = new OutBounMessage("BALANCE_CHANGED");
        req.addHead();
        // The first answer counts as the first entry, so the push adds the second.
        App.ws.sendHandler(req.getReq(), res => chips.Add(res.readLong()));
        Assert.True(TestWorld.runUntil(() => chips.Count == 1));
        Player an = TestWorld.server.findPlayer("an");
        an.chip = 42;
        TestWorld.server.pushBalance(an);
        Assert.True(TestWorld.runUntil(() => chips.Count == 2));
        Assert.Equal(42, chips[1]);
        // A freshly built request with the same command is enough to remove the handler.
        App.ws.delHandler(req.getReq());
        TestWorld.server.pushBalance(an);
        // The condition is never true, so this only runs 0.3 seconds of frames, giving a push time
        // to arrive.
        TestWorld.runUntil(() => false, 0.3f);
        Assert.Equal(2, chips.Count);
    }
}
