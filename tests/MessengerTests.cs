/*
 * Drives the messenger scene against the game server held by TestWorld. Each test logs in, opens
 * the messenger from the lobby, then clicks buttons under MessengerCanvas/Mess or sets dropdown
 * and input values. It reads the list back from the object tagged MessClone. Waits go through
 * settle, which polls until a condition holds and then runs the engine for another 0.5 before the
 * next step. Server data is read and changed directly to check sends and deletes and to add
 * players for search paging.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessengerTests
{
    /// <summary>
    /// Set by open() only once the panel exists and shared by every test in the class, so each test
    /// calls open() before using it.
    /// </summary>
    static MessengerPanelControll c;

    static void open()
    {
        TestWorld.login();
        TestWorld.find<LobbyControll>().openMessenger();
        Assert.True(TestWorld.runUntil(() => TestWorld.find<MessengerPanelControll>() != null && names().Length > 0 && !LoadingControl.instance.loadingScene.activeSelf));
        c = TestWorld.find<MessengerPanelControll>();
    }

    /// <summary>
    /// Found again by its tag on every use, so it follows whichever list the panel currently shows.
    /// </summary>
    static Transform list => GameObject.FindGameObjectWithTag("MessClone").transform;

    /// <summary>
    /// Takes the first Text of each list entry. For messages that is the bold sender or receiver
    /// name; for friend search results it is the plain nickname.
    /// </summary>
    static string[] names()
    {
        return GameObject.FindGameObjectWithTag("MessClone").transform.Cast<Transform>().Select(e => e.GetComponentsInChildren<Text>()[0].text).ToArray();
    }

    static string first() => names().FirstOrDefault();

    /// <summary>
    /// Unlike the lobby helper, this only invokes Buttons, so a path with no Button throws.
    /// </summary>
    static void click(string path)
    {
        GameObject.Find("MessengerCanvas/Mess/" + path).GetComponent<Button>().onClick.Invoke();
    }

    static void settle(Func<bool> done)
    {
        Assert.True(TestWorld.runUntil(done));
        EngineHost.RunFor(0.5f);
    }

    /// <summary>
    /// Returns the shown dialog text, or "" when none is open, and always hides the dialog so the
    /// next check starts clean.
    /// </summary>
    static string dialog()
    {
        string text = LoadingControl.instance.clientDialog.activeSelf ? LoadingControl.instance.errorText.text : "";
        LoadingControl.instance.clientDialog.SetActive(false);
        return text;
    }

    /// <summary>
    /// Message entries show names in bold, so expected names are wrapped in &lt;b&gt; tags to
    /// match.
    /// </summary>
    static string[] b(params string[] nicks) => nicks.Select(n => "<b>" + n + "</b>").ToArray();

    /// <summary>
    /// The inbox opens on the system filter with four entries, the first named Messenger 0. The
    /// expected time is built from the message's millisecond timestamp converted to local time in
    /// the entry's format, so the check holds in any time zone.
    /// </summary>
    [Fact]
    public void opensOnTheSystemInbox()
    {
        open();
        Assert.Equal(10, CPlayer.unread);
        Assert.False(LoadingControl.instance.blackkkkkk.activeSelf);
        Assert.Equal(b("Hệ thống", "Hệ thống", "Hệ thống", "Hệ thống"), names());
        Assert.Equal("Messenger 0", list.GetChild(0).name);
        string time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(1717600000000).ToLocalTime().ToString(" HH:mm:ss  dd-MM-yyyy", CultureInfo.InvariantCulture);
        Assert.Equal("<i>" + time + "</i>", list.GetChild(0).GetComponentsInChildren<Text>()[1].text);
        Assert.True(c.imageIB.enabled);
        Assert.Equal("Hệ thống", c.labelDropdow.text);
        Assert.Equal("Người Gửi:", c.textLabelSend.text);
    }

    /// <summary>
    /// Dropdown value 1 switches to personal messages and 0 back to system ones; settle waits for
    /// the first name to change before counting.
    /// </summary>
    [Fact]
    public void filterToPersonalAndBack()
    {
        open();
        c.Drop.value = 1;
        settle(() => first() == "<b>binh</b>");
        Assert.Equal(b("binh", "cuong", "binh", "dung"), names());
        Assert.Equal("Cá nhân", c.labelDropdow.text);
        c.Drop.value = 0;
        settle(() => first() == "<b>Hệ thống</b>");
        Assert.Equal(4, names().Length);
    }

    /// <summary>
    /// The sent list shows receivers, sets a fixed filter label, disables the dropdown and sets
    /// typeMess to 1.
    /// </summary>
    [Fact]
    public void sentMessages()
    {
        open();
        click("BtnSended");
        settle(() => first() == "<b>binh</b>");
        Assert.Equal(b("binh", "cuong", "binh", "dung"), names());
        Assert.True(c.imageSended.enabled);
        Assert.Equal("Người Nhận:", c.textLabelSend.text);
        Assert.Equal("Tất cả", c.labelDropdow.text);
        Assert.False(c.Drop.interactable);
        Assert.Equal(1, c.typeMess);
    }

    /// <summary>
    /// The system list's next page brings it to five entries, and a further next only prints the
    /// end-of-data line. The personal and sent lists also reach five after one next. Opening the
    /// sent list is expected to set nextPageMessSended to 5, and paging it resets that to 0.
    /// </summary>
    [Fact]
    public void nextPageOfEachList()
    {
        open();
        click("BtnNext");
        settle(() => list.childCount == 5);
        Assert.Equal("Messenger 4", list.GetChild(4).name);
        c.messClone.ClickShowTextValue("Messenger 4");
        Assert.Equal("Chào mừng bạn đến với Bribetra Club!", c.textContent.text);
        Assert.Contains("Hết Dữ Liệu", TestWorld.printed(() => click("BtnNext")));
        c.Drop.value = 1;
        settle(() => first() == "<b>binh</b>");
        click("BtnNext");
        settle(() => list.childCount == 5);
        Assert.Equal("<b>binh</b>", names()[4]);
        click("BtnSended");
        settle(() => c.messClone.nextPageMessSended == 5);
        click("BtnNext");
        settle(() => list.childCount == 5);
        Assert.Equal("<b>binh</b>", names()[4]);
        Assert.Equal(0, c.messClone.nextPageMessSended);
    }

    /// <summary>
    /// Clicking the content opens a link only when the shown message holds one; after switching to
    /// a message without one, nothing is printed for OpenURL.
    /// </summary>
    [Fact]
    public void readingAMessageAndItsLink()
    {
        open();
        c.messClone.ClickShowTextValue("Messenger 3");
        Assert.Equal("Hệ thống", c.nameUser.text);
        Assert.Equal("Nhận quà tại fanpage https://facebook.com/bribetra mỗi ngày", c.textContent.text);
        string time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(1717300000000).ToLocalTime().ToString("dd/MM/yyyy; HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.Equal(" <" + time + ">", c.timeSend.text);
        Assert.Contains("OpenURL: https://facebook.com/bribetra", TestWorld.printed(() => click("Content")));
        list.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Bạn được tặng 5000 chip", c.textContent.text);
        Assert.DoesNotContain("OpenURL", TestWorld.printed(() => click("Content")));
    }

    /// <summary>
    /// A new message needs a search term and then both a recipient and content, and each missing
    /// case gives a dialog. The server's count rising to 16 puts the sent message at index 15, from
    /// 1001 to 1002. It then heads the sent list as Messenger 0.
    /// </summary>
    [Fact]
    public void newMessageToAFriend()
    {
        open();
        click("BtnNew");
        // One frame is run so the cleared list is seen before counting.
        EngineHost.Frame();
        Assert.Equal(0, list.childCount);
        Assert.True(c.SearchFriend.activeSelf);
        click("BtnSearch");
        Assert.Equal("Bạn chưa nhập tên cần tìm !!!", dialog());
        c.searchFriendMess.text = "bi";
        click("BtnSearch");
        settle(() => list.childCount == 1);
        Assert.Equal(new[] { "binh" }, names());
        Assert.Equal("avatar/5.png", list.GetChild(0).GetComponentsInChildren<Image>()[2].overrideSprite.name);
        list.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("binh", c.nameUser.text);
        click("BtnSend");
        Assert.Equal("Bạn chưa nhập tên người gửi hoặc nội dung gửi !!!", dialog());
        c.textContentsSend.text = "Mai chơi tiếp";
        click("BtnSend");
        Assert.Equal("", c.textContentsSend.text);
        Assert.True(TestWorld.runUntil(() => TestWorld.server.data.messages.Count == 16));
        Message m = TestWorld.server.data.messages[15];
        Assert.Equal((1001, 1002, "Mai chơi tiếp"), (m.from, m.to, m.content));
        click("BtnSended");
        settle(() => first() == "<b>binh</b>" && c.typeMess == 1);
        c.messClone.ClickShowTextValue("Messenger 0");
        Assert.Equal("Mai chơi tiếp", c.textContent.text);
    }

    /// <summary>
    /// Eleven players, bot0 to bot10, are added on the server so the search spans more than one
    /// page. The first page is expected to show nine entries with nextPage at 10. Next grows the
    /// list to eleven, ending with bot10 as Friend 10, and a further next prints the end-of-data
    /// line.
    /// </summary>
    [Fact]
    public void friendSearchNextPage()
    {
        open();
        for (int i = 0; i < 11; i++)
        {
            TestWorld.server.data.players.Add(new Player { id = 2000 + i, nickName = "bot" + i });
        }
        click("BtnNew");
        c.searchFriendMess.text = "bot";
        click("BtnSearch");
        settle(() => list.childCount == 9);
        Assert.Equal(10, c.messClone.nextPage);
        click("BtnNext");
        settle(() => list.childCount == 11);
        Assert.Equal("Friend 10", list.GetChild(10).name);
        list.GetChild(10).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("bot10", c.nameUser.text);
        Assert.Contains("Hết Dữ Liệu", TestWorld.printed(() => click("BtnNext")));
    }

    /// <summary>
    /// Delete mode hides the filter and each entry's read button. Pick-all turns every toggle on
    /// and then off, and confirming with none picked gives a dialog and leaves delete mode. Picking
    /// entries 0 and 2 asks to delete 2 messages. Closing the popup is expected to leave
    /// SetPerPanel.count at 0. Confirming again and accepting sets delTo on messages 3 and 5,
    /// leaving three entries.
    /// </summary>
    [Fact]
    public void deleteMode()
    {
        open();
        click("BtnDelete");
        Assert.True(c.ButtonDeleteAll.activeSelf);
        Assert.False(c.FilterMess.activeSelf);
        Assert.False(list.GetChild(0).Find("BtnRead").gameObject.activeSelf);
        click("DeleteAll/BtnPickAll");
        Assert.True(list.Cast<Transform>().All(e => e.GetComponentInChildren<Toggle>().isOn));
        Assert.True(c.iconDeleteAllButton.enabled);
        click("DeleteAll/BtnPickAll");
        Assert.DoesNotContain(list.Cast<Transform>(), e => e.GetComponentInChildren<Toggle>().isOn);
        click("DeleteAll/BtnConfirm");
        Assert.Equal("Không có thư nào được chọn để xóa,bạn hãy chọn thư để xóa !!!", dialog());
        Assert.True(c.FilterMess.activeSelf);
        EngineHost.RunFor(1f);
        click("BtnDelete");
        list.GetChild(0).GetComponentInChildren<Toggle>().isOn = true;
        list.GetChild(2).GetComponentInChildren<Toggle>().isOn = true;
        click("DeleteAll/BtnConfirm");
        Assert.True(c.PopupMessenger.activeSelf && c.BlackPanel.activeSelf);
        settle(() => c.textPopup.text == "Bạn có chắc chắn muốn xóa 2 thư không ? ");
        click("PopupMessenger/BtnClose");
        settle(() => !c.PopupMessenger.activeSelf);
        Assert.Equal(0, c.SetPerPanel.count);
        click("DeleteAll/BtnConfirm");
        EngineHost.RunFor(0.5f);
        click("PopupMessenger/BtnAccept");
        settle(() => !c.PopupMessenger.activeSelf && list.childCount == 3);
        Assert.Equal(new long[] { 3, 5 }, TestWorld.server.data.messages.Where(m => m.delTo).Select(m => m.id).OrderBy(i => i));
        Assert.True(c.FilterMess.activeSelf);
    }

    /// <summary>
    /// A send to a nickname the server doesn't have gives a dialog. DeleteMessenger and
    /// CallSendedMessenger are then called directly on getinfo. With id 15 among the deleted ids,
    /// the reloaded sent list is expected to hold four entries, starting at id 14, with nextPage 0.
    /// </summary>
    [Fact]
    public void unknownRecipientFailsAndADeletedSentMessageLeavesTheList()
    {
        open();
        click("BtnNew");
        c.nameUser.text = "khongco";
        c.textContentsSend.text = "alo";
        click("BtnSend");
        Assert.True(TestWorld.runUntil(() => LoadingControl.instance.clientDialog.activeSelf));
        Assert.Equal("Người nhận không tồn tại.", dialog());
        c.getinfo.DeleteMessenger(1, 2, new long[] { 15, 6 });
        c.getinfo.CallSendedMessenger(1);
        Assert.True(TestWorld.runUntil(() => c.getinfo.count == 4 && c.getinfo.ids[0] == 14));
        Assert.Equal(0, c.getinfo.nextPage);
    }

    /// <summary>
    /// Going back rebuilds the lobby with the mini-game panel shown and the dark overlay off, and
    /// both balances are the ones shown at login.
    /// </summary>
    [Fact]
    public void backReturnsToTheLobbyWithTheBalances()
    {
        open();
        click("BtnBack");
        Assert.True(TestWorld.runUntil(() => TestWorld.find<LobbyControll>() != null && LoadingControl.instance.miniGamePanel.activeSelf && !LoadingControl.instance.blackkkkkk.activeSelf));
        Assert.Equal("500,000", TestWorld.find<LobbyControll>().chipText.text);
        Assert.Equal("2,000", TestWorld.find<LobbyControll>().manText.text);
    }
}
