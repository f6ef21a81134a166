/*
 * Asks the server over App.ws for message lists and friend searches, and keeps each reply in
 * parallel lists where one index is one row across the lists. count and nextPage drive paging. A
 * start of 1 or less clears the lists before the reply is added, and a larger start appends to
 * them, so pages stack up. The clearing and filling happen in the reply callbacks, so the lists
 * change only once the server answers.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetinfoSocketMess : MonoBehaviour
{
    public int count, nextPage;
    public List<long> ids = new List<long>(), times = new List<long>(), playerids = new List<long>(), chipBlances = new List<long>(), starBlances = new List<long>();
    public List<string> targetName = new List<string>(), contents = new List<string>(), nicknames = new List<string>(), avatarSearch = new List<string>();
    public List<int> avatarIds = new List<int>();

    /// <summary>
    /// Message list type 4. The inbox uses 0 and sent messages use 1.
    /// </summary>
    public void CallSysTemMessenger(int start)
    {
        CallMessReFesh(4, start);
    }

    public void CallIbMessenger(int start)
    {
        CallMessReFesh(0, start);
    }

    public void CallSendedMessenger(int start)
    {
        CallMessReFesh(1, start);
    }

    /// <summary>
    /// The request holds the command, a type byte and a 16-bit start. The reply holds a 16-bit row
    /// count, then each row as id, target name, time and content, then a 16-bit next page.
    /// </summary>
    public void CallMessReFesh(int type, int start)
    {
        OutBounMessage req = new OutBounMessage("MESSAGE.LIST");
        req.addHead();
        req.writeByte(type);
        req.writeShort(start);
        App.ws.send(req.getReq(), res =>
        {
            // Only the four message lists are cleared here. The friend lists are left alone.
            if (start <= 1)
            {
                ids.Clear();
                times.Clear();
                targetName.Clear();
                contents.Clear();
            }
            int n = res.readShort();
            for (int i = 0; i < n; i++)
            {
                ids.Add(res.readLong());
                targetName.Add(res.readString());
                times.Add(res.readLong());
                contents.Add(res.readString());
            }
            count = ids.Count;
            nextPage = res.readShort();
        });
    }

    public void CallSearchFriend(string keyword, int start)
    {
        OutBounMessage req = new OutBounMessage("FRIEND.LIST");
        req.addHead();
        req.writeByte(0);
        req.writeString(keyword);
        // Maps the client's nine shown rows per page onto the server's ten per page, using integer
        // division. start 1 sends 1, start 10 sends 11 and start 19 sends 21, so the tenth,
        // flag-only row is skipped.
        req.writeShort((start - 1) / 9 * 10 + 1);
        App.ws.send(req.getReq(), res =>
        {
            if (start <= 1)
            {
                playerids.Clear();
                nicknames.Clear();
                avatarIds.Clear();
                avatarSearch.Clear();
                chipBlances.Clear();
                starBlances.Clear();
            }
            // The count is a single byte. The loop stops after nine rows, so a tenth row is left
            // unread in the reply.
            int n = res.readByte();
            for (int i = 0; i < n && i < 9; i++)
            {
                playerids.Add(res.readLong());
                nicknames.Add(res.readAscii());
                // One byte is read and discarded here, and another after the balances, so that the
                // following fields stay aligned.
                res.readByte();
                avatarIds.Add(res.readShort());
                avatarSearch.Add(res.readAscii());
                chipBlances.Add(res.readLong());
                starBlances.Add(res.readLong());
                res.readByte();
            }
            count = nicknames.Count;
            // the server pages by nine and sends a tenth only to tell that another page follows
            nextPage = n == 10 ? count + 1 : 0;
        });
    }

    public void SendMessenger(string content, string nickName)
    {
        OutBounMessage req = new OutBounMessage("MESSAGE.SEND");
        req.addHead();
        req.writeString(nickName);
        req.writeString(content);
        // The reply's single string goes to the log.
        App.ws.send(req.getReq(), res => App.trace(res.readString()));
    }

    /// <summary>
    /// pmid must hold at least count ids, or the loop throws. count is written as 16 bits. The
    /// reply is ignored.
    /// </summary>
    public void DeleteMessenger(int type, int count, long[] pmid)
    {
        OutBounMessage req = new OutBounMessage("MESSAGE.DELETE");
        req.addHead();
        req.writeByte(type);
        req.writeShort(count);
        for (int i = 0; i < count; i++)
        {
            req.writeLong(pmid[i]);
        }
        App.ws.send(req.getReq(), res => { });
    }
}
