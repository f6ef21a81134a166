/*
 * Drives the lobby scene end to end against the game server held by TestWorld.server. Each test
 * logs in or loads a player, then presses controls by their paths under LobbyCanvas or calls
 * LobbyControll methods directly. It then polls with TestWorld.runUntil until the client shows the
 * expected text, panel or scene. Server data is read and changed directly, both to check what a
 * request did and to set up cases the UI alone can't reach. Dialog replies are awaited and
 * dismissed with waitErr, so one test can check several replies in turn.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Looked up again on every access, so it follows whichever lobby is currently loaded and can
    /// be null before one exists, as storeReviewHidesPayment checks.
    /// </summary>
    static LobbyControll lobby => TestWorld.find<LobbyControll>();
    static LoadingControl loading => LoadingControl.instance;
    /// <summary>
    /// Reads the server-side Player by nickname, so assertions can compare what the client shows
    /// with what the server recorded.
    /// </summary>
    static Player player(string nick) => TestWorld.server.findPlayer(nick);
    static string scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// A toggle is flipped rather than set, so clicking one that is already on turns it off. Any
    /// other object is treated as a Button, so one with neither component throws on the null
    /// GetComponent result instead of failing with the "no" message.
    /// </summary>
    static void click(string path)
    {
        GameObject g = GameObject.Find("LobbyCanvas/" + path);
        Assert.True(g != null, "no " + path);
        Toggle t = g.GetComponent<Toggle>();
        if (t != null) t.isOn = !t.isOn;
        else g.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Waits for the shared client dialog to show exactly this text and reports the text actually
    /// shown on failure. It then hides the dialog, so a later waitErr can only match a fresh
    /// dialog, not this one.
    /// </summary>
    static void waitErr(string text)
    {
        Assert.True(TestWorld.runUntil(() => loading.clientDialog.activeSelf && loading.errorText.text == text), "dialog: " + loading.errorText.text);
        loading.clientDialog.SetActive(false);
    }

    /// <summary>
    /// Treats a visible btnList[3] together with a non-empty headline as the lobby having received
    /// its data, then returns the lobby found at that point.
    /// </summary>
    static LobbyControll login()
    {
        TestWorld.login();
        Assert.True(TestWorld.runUntil(() => lobby.btnList[3].gameObject.activeSelf && lobby.headline_text.text != ""));
        return lobby;
    }

    /// <summary>
    /// Mini-game and popup panels live under LoadingGameObject, not LobbyCanvas, so they are closed
    /// through their own BtnClose rather than with click.
    /// </summary>
    static void close(string panel)
    {
        GameObject.Find("LoadingGameObject/" + panel + "/BtnClose").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Returns every Text under one child of a list, in hierarchy order; the tests index the result
    /// by position, for example [0] for a nickname.
    /// </summary>
    static Text[] texts(Transform list, int child) => list.GetChild(child).GetComponentsInChildren<Text>();

    /// <summary>
    /// Relies on each friend entry holding two Text components with the nickname first, so keeping
    /// the even positions of all Texts under content yields only the nicknames, across every row.
    /// </summary>
    static string[] nickNames(Transform content) => Array.ConvertAll(content.GetComponentsInChildren<Text>(), t => t.text).Where((text, i) => i % 2 == 0).ToArray();

    /// <summary>
    /// Checks the lobby as first shown for the default login. A long nickname is cut with an
    /// ellipsis, balances carry thousands separators and the unread badge is visible with its
    /// count. btnList[0] stays hidden while btnList[1] and btnList[2] show.
    /// </summary>
    [Fact]
    public void lobbyStartShowsPlayer()
    {
        LobbyControll l = login();
        Assert.Equal("Nguyễn Vă...", l.userNameText.text);
        Assert.Equal("500,000", l.chipText.text);
        Assert.Equal("2,000", l.manText.text);
        Assert.Equal("10", l.unreadTxt.text);
        Assert.True(l.unreadTxt.transform.parent.gameObject.activeSelf);
        Assert.Equal("avatar/3.png", l.avatar_img.overrideSprite.name);
        Assert.StartsWith("Chúc mừng binh vừa nổ hũ", l.headline_text.text);
        Assert.False(l.btnList[0].gameObject.activeSelf);
        Assert.True(l.btnList[1].gameObject.activeSelf && l.btnList[2].gameObject.activeSelf && CPlayer.baidepActive);
        Assert.Equal("LobbyScene", scene);
    }

    /// <summary>
    /// Buys a card for chips, then tries one the player can't afford. The row at index 3 costs
    /// 60,000 CHIP, so the balance goes from 500,000 to 440,000 and the server records a pending
    /// cash-out. The row at index 6 is then refused, and the server balance stays at 440,000.
    /// </summary>
    [Fact]
    public void exchangeCardConfirmAndNotEnough()
    {
        LobbyControll l = login();
        l._showExChange();
        Transform list = l.moneyToSelectPanel.transform.parent;
        // The price list is filled from a reply, so the test waits for all seven children and for
        // the lobby panel to hide before reading any row.
        Assert.True(TestWorld.runUntil(() => list.childCount == 7 && !l.lobbyPanel.activeSelf));
        Assert.Equal("VIETTEL", l.toggleBack[0].GetComponentInChildren<Text>().text);
        Assert.Equal("MOBIFONE", l.toggleBack[1].GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { "50,000VNĐ", "", "60,000CHIP" }, Array.ConvertAll(texts(list, 3), t => t.text));
        Assert.Equal("Thẻ được duyệt trong 24 giờ.", l.noteText.text);
        // Switching to the second card type changes the operator named in the confirmation,
        // matching toggleBack[1].
        click("ExchangeScene/CardPanel/CardTypes/TogType1");
        list.GetChild(3).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Bạn có chắc chắn muốn đổi thẻ cào Mobifone 50,000 bằng 60,000 CHIP không?", loading.confirmText.text);
        loading.btnDoConfirm.onClick.Invoke();
        waitErr("Yêu cầu đổi thẻ Mobifone 50,000 đã được ghi nhận, vui lòng chờ duyệt.");
        Assert.True(TestWorld.runUntil(() => l.chipText.text == "440,000"));
        Assert.Equal("Đang chờ duyệt", player("an").cashOuts[2].status);
        list.GetChild(6).GetComponent<Button>().onClick.Invoke();
        loading.btnDoConfirm.onClick.Invoke();
        waitErr("Bạn không đủ CHIP để đổi thẻ này.");
        Assert.Equal(440000, player("an").chip);
    }

    /// <summary>
    /// The first login resumes a table straight into the TLMN scene, with that table's settings in
    /// CPlayer. The second login lands in the lobby with btnList[0] shown. There, checkCurrPath
    /// called with a path the server doesn't know gives an error dialog, keeps the notice object
    /// visible and stays in LobbyScene.
    /// </summary>
    [Fact]
    public void resumesCurrentTableOrReportsUnknown()
    {
        TestWorld.login("phuc", "phuc88");
        Assert.True(TestWorld.runUntil(() => scene == "TLMN"));
        Assert.Equal(50000, CPlayer.tableMaxBet);
        Assert.Equal("-2", CPlayer.betAmtOfTableToGo);
        Assert.Equal("TLMN", CPlayer.gameNameFull);
        TestWorld.login("binh", "654321");
        Assert.True(TestWorld.runUntil(() => lobby.btnList[0].gameObject.activeSelf));
        CPlayer.currPath = "zone.0.99";
        lobby.checkCurrPath();
        waitErr("Bàn chơi không tồn tại.");
        Assert.True(lobby.checkCurrNotiObj.activeSelf);
        Assert.Equal("LobbyScene", scene);
    }

    /// <summary>
    /// TestWorld.load is used instead of login, and the server's review version is set to the
    /// running app's version before the test waits. The client is then expected to set
    /// CPlayer.hidePayment and keep buttons 1 to 3 hidden.
    /// </summary>
    [Fact]
    public void storeReviewHidesPayment()
    {
        TestWorld.load("an", "123456");
        TestWorld.server.data.lobby.reviewVersion = Application.version;
        Assert.True(TestWorld.runUntil(() => lobby != null && CPlayer.hidePayment));
        Assert.False(lobby.btnList[1].gameObject.activeSelf || lobby.btnList[2].gameObject.activeSelf || lobby.btnList[3].gameObject.activeSelf);
    }

    /// <summary>
    /// The three mini-game panels can be open at once, each closed by its own close button.
    /// Entering a game list or the slot machine changes scene, so login() is called again in
    /// between to get back to a lobby whose buttons can be clicked.
    /// </summary>
    [Fact]
    public void enterZonesAndMiniGames()
    {
        login();
        click("LobbyPanel/BtnIQuay");
        click("LobbyPanel/BtnDapTrung");
        click("LobbyPanel/BtnTaiXiu");
        Assert.True(loading.iQuayPanel.activeSelf && loading.dapTrungPanel.activeSelf && loading.taiXiuPanel.activeSelf);
        close("IQuayPanel");
        close("DapTrungPanel");
        close("TaiXiuPanel");
        Assert.False(loading.iQuayPanel.activeSelf || loading.dapTrungPanel.activeSelf || loading.taiXiuPanel.activeSelf);
        click("LobbyPanel/Games/xocdia");
        Assert.True(TestWorld.runUntil(() => scene == "TableList"));
        Assert.Equal("xocdia", CPlayer.gameName);
        login();
        click("LobbyPanel/Games/slotmachine");
        Assert.True(TestWorld.runUntil(() => scene == "SlotMachineScene"));
        Assert.Equal("Slot", CPlayer.gameName);
    }

    /// <summary>
    /// Going back from the lobby must reach the login scene and leave the app's websocket in
    /// websocket-sharp's Closed state.
    /// </summary>
    [Fact]
    public void backClosesSocket()
    {
        login();
        click("LobbyPanel/BtnBack");
        Assert.True(TestWorld.runUntil(() => scene == "LoginScene"));
        Assert.Equal(WebSocketSharp.WebSocketState.Closed, App.ws.getWS().ReadyState);
    }

    /// <summary>
    /// The recharge panel records that it was opened from the lobby, and the event button only
    /// gives a dialog. The fanpage button is checked through the OpenURL line it prints, captured
    /// by TestWorld.printed with a filter. Opening the avatar leaves the lobby, so login() brings
    /// it back before the messenger is tried.
    /// </summary>
    [Fact]
    public void otherScenesAndPanels()
    {
        login();
        click("LobbyPanel/BtnRecharge");
        Assert.True(loading.rechargePanel.activeSelf);
        Assert.Equal("lobby", loading.openFrom);
        click("LobbyPanel/BtnSetting");
        Assert.True(loading.settingPanel.activeSelf);
        click("LobbyPanel/BtnEvent");
        waitErr("Tính năng đang phát triển.");
        Assert.Contains("OpenURL: https://www.facebook.com/examplegameclub/", TestWorld.printed(() => click("LobbyPanel/BtnFanpage"), o => o.Contains("OpenURL")));
        click("LobbyPanel/Avatar");
        Assert.True(TestWorld.runUntil(() => scene == "PlayerScene"));
        login();
        click("LobbyPanel/BtnMessenger");
        Assert.True(TestWorld.runUntil(() => scene == "MessengerScene"));
    }

    /// <summary>
    /// Pages through an add-friend list of eleven players. Page 1 shows nine names in three rows of
    /// three. Page 2 shows the last two in one row whose child count is still three. BtnLast shows
    /// the same single row as page 2 but labels it differently.
    /// </summary>
    [Fact]
    public void friendListTabsPagesAndSearch()
    {
        LobbyControll l = login();
        Transform content = l.friendListContent.transform;
        // The friend controls are inactive in the hierarchy before the panel opens, and the final
        // assertion expects them inactive again after closing.
        Assert.False(l.friendPanel.activeInHierarchy || l.botBtnPanel.activeInHierarchy || l.friendTopToggle.gameObject.activeInHierarchy);
        click("LobbyPanel/BtnFriends");
        Assert.True(TestWorld.runUntil(() => l.friendListPanel.activeSelf && !l.lobbyPanel.activeSelf && content.childCount == 1));
        Assert.Equal("binh", texts(content, 0)[0].text);
        Assert.Equal(3, content.GetChild(0).childCount);
        click("FriendList/FriendListPanel/BotBtnPanel/Tabs/TogAdd");
        Assert.True(TestWorld.runUntil(() => content.childCount == 3 && l.pageText.text == "Trang 1"));
        Assert.Equal(new[] { "binh", "cuong", "dung", "em", "giang", "hoa", "khanh", "lan", "minh" }, nickNames(content));
        click("FriendList/FriendListPanel/FriendPanel/BtnNext");
        Assert.True(TestWorld.runUntil(() => l.pageText.text == "Trang 2" && content.childCount == 1));
        Assert.Equal(new[] { "nam", "phuc" }, nickNames(content));
        Assert.Equal(3, content.GetChild(0).childCount);
        click("FriendList/FriendListPanel/FriendPanel/BtnPrev");
        Assert.True(TestWorld.runUntil(() => l.pageText.text == "Trang 1" && content.childCount == 3));
        click("FriendList/FriendListPanel/FriendPanel/BtnLast");
        Assert.True(TestWorld.runUntil(() => l.pageText.text == "Trang cuối" && content.childCount == 1));
        click("FriendList/FriendListPanel/FriendPanel/BtnFirst");
        Assert.True(TestWorld.runUntil(() => l.pageText.text == "Trang 1" && content.childCount == 3));
        // The search "BI" is expected to find the one lower-case match on the add tab, so the
        // search ignores case.
        l.searchInput.text = "BI";
        click("FriendList/FriendListPanel/FriendPanel/BtnSearch");
        Assert.True(TestWorld.runUntil(() => content.childCount == 1 && texts(content, 0)[0].text == "binh"));
        click("FriendList/FriendListPanel/BotBtnPanel/Tabs/TogInvite");
        Assert.True(TestWorld.runUntil(() => content.childCount == 1 && texts(content, 0)[0].text == "dung"));
        // The group tab hides the friend panel and bottom buttons, and returning to the friend tab
        // shows both again.
        click("FriendList/FriendListPanel/TopToggles/TogGroup");
        Assert.True(l.groupPanel.activeSelf && !l.friendPanel.activeSelf && !l.botBtnPanel.activeSelf);
        click("FriendList/FriendListPanel/TopToggles/TogFriend");
        Assert.True(l.friendPanel.activeSelf && l.botBtnPanel.activeSelf);
        click("FriendList/FriendListPanel/BtnClose");
        Assert.True(TestWorld.runUntil(() => !l.friendListPanel.activeSelf && l.lobbyPanel.activeSelf));
        Assert.False(l.friendPanel.activeInHierarchy || l.botBtnPanel.activeInHierarchy);
    }

    /// <summary>
    /// Buttons of the first entry in the first row. What each index does depends on the tab: on the
    /// friend tab 1 opens info and 2 opens a report; on the add tab 1 sends an invite; on the
    /// invite tab 1 accepts and 2 deletes.
    /// </summary>
    static Button[] firstFriendButtons(LobbyControll l) => l.friendListContent.transform.GetChild(0).GetChild(0).GetComponentsInChildren<Button>();

    /// <summary>
    /// Player ids are read as the server stores them. 1001 is the logged-in player, shown by the
    /// invite sent to the searched player and by the friend added on accepting. 1002 is the first
    /// friend, whose info is opened.
    /// </summary>
    [Fact]
    public void friendAddAcceptDeleteReportInfo()
    {
        LobbyControll l = login();
        Transform content = l.friendListContent.transform;
        click("LobbyPanel/BtnFriends");
        Assert.True(TestWorld.runUntil(() => content.childCount == 1 && texts(content, 0)[0].text == "binh"));
        firstFriendButtons(l)[2].onClick.Invoke();
        Assert.True(loading.reportPanel.activeSelf);
        Assert.Equal("binh", loading.reportPanel_textList[0].text);
        firstFriendButtons(l)[1].onClick.Invoke();
        Assert.True(TestWorld.runUntil(() => loading.friendInfoPanel.activeSelf));
        Assert.Equal(1002, CPlayer.friendId);
        l.searchInput.text = "cuong";
        l.searchUser();
        click("FriendList/FriendListPanel/BotBtnPanel/Tabs/TogAdd");
        Assert.True(TestWorld.runUntil(() => content.childCount == 1 && texts(content, 0)[0].text == "cuong"));
        firstFriendButtons(l)[1].onClick.Invoke();
        Assert.True(TestWorld.runUntil(() => player("cuong").invites.Contains(1001)));
        // Adding invite 1005 directly on the server gives the invite tab a second entry. That
        // entry moves to the front once the first invite is accepted, and deleting it leaves the
        // invite list empty.
        player("an").invites.Add(1005);
        click("FriendList/FriendListPanel/BotBtnPanel/Tabs/TogInvite");
        Assert.True(TestWorld.runUntil(() => content.childCount == 1 && texts(content, 0)[0].text == "dung"));
        firstFriendButtons(l)[1].onClick.Invoke();
        Assert.True(TestWorld.runUntil(() => player("dung").friends.Contains(1001) && content.childCount == 1 && texts(content, 0)[0].text == "em"));
        Assert.Contains(1004L, player("an").friends);
        firstFriendButtons(l)[2].onClick.Invoke();
        // The dialog text is checked at once without runUntil, while the server-side removal is
        // then polled for.
        Assert.Equal("Xóa id = em", loading.errorText.text);
        Assert.True(TestWorld.runUntil(() => player("an").invites.Count == 0 && content.childCount == 0));
    }

    /// <summary>
    /// Opens the charts on the rich tab, then switches to the xocdia and eggy tabs, reading rows
    /// from index 1. The rich list is expected to hold 13 children and each game list 3. A long
    /// status is shown cut with "...", and the row at index 4 hides the first child that row 1
    /// shows.
    /// </summary>
    [Fact]
    public void chartsRichXocDiaEggy()
    {
        LobbyControll l = login();
        l.oPenCharts(true);
        Transform rich = l.topRichElement.transform.parent, game = l.topGameEle.transform.parent;
        Assert.True(TestWorld.runUntil(() => rich.childCount == 13 && !l.lobbyPanel.activeSelf));
        Assert.Equal("binh", texts(rich, 1)[0].text);
        Assert.Equal("1,200,000", texts(rich, 1)[2].text);
        Image[] imgs = rich.GetChild(1).GetComponentsInChildren<Image>();
        Assert.Equal("top_rich_0", imgs[1].sprite.name);
        Assert.Equal("top_rich_4", imgs[4].sprite.name);
        Assert.False(rich.GetChild(4).GetChild(0).gameObject.activeSelf);
        click("ChartPanel/TogXocDia");
        Assert.True(TestWorld.runUntil(() => game.childCount == 3 && l.chartMidPanelLs[1].activeSelf));
        Assert.Equal(new[] { "giang", "Đập trúng cái hũ 20k. Hên v~ l...", "61%", "240,000 điểm" }, Array.ConvertAll(texts(game, 1), t => t.text));
        // On a game tab the first top toggle is off and the second can't be used.
        Assert.False(l.chartTopTogLs[0].isOn || l.chartTopTogLs[1].interactable);
        click("ChartPanel/TogEggy");
        Assert.True(TestWorld.runUntil(() => game.childCount == 3 && texts(game, 1)[0].text == "hoa"));
        Assert.Equal("12,000 điểm", texts(game, 1)[3].text);
        click("ChartPanel/BtnClose");
        Assert.True(TestWorld.runUntil(() => !l.chartPanel.activeSelf && l.lobbyPanel.activeSelf));
    }

    /// <summary>
    /// With Facebook logged out, the free-chip panel is expected to show its authentication panel.
    /// Sharing credits 5,000 CHIP once, so the balance goes from 500,000 to 505,000. A second share
    /// is refused, and the server balance stays at 505,000.
    /// </summary>
    [Fact]
    public void freeChipShareAndInvite()
    {
        LobbyControll l = login();
        Facebook.Unity.FB.LogOut();
        click("LobbyPanel/BtnFreeChip");
        Assert.True(TestWorld.runUntil(() => l.freeChipPanel.activeSelf && !l.lobbyPanel.activeSelf));
        Assert.True(l.authenPanel.activeSelf);
        Assert.Contains("OpenURL: https://id.bribetra.vn/phone/active?uid=1001", TestWorld.printed(() => click("FreeChipPanel/AuthenPanel/BtnAuthen"), o => o.Contains("OpenURL")));
        l._showFreeChip();
        waitErr("Tính năng đang được phát triển.");
        click("FreeChipPanel/BtnShare");
        waitErr("Chia sẻ thành công, bạn được cộng 5,000 CHIP.");
        Assert.True(TestWorld.runUntil(() => l.chipText.text == "505,000"));
        l.shareFB();
        waitErr("Bạn đã nhận thưởng chia sẻ rồi.");
        Assert.Equal(505000, player("an").chip);
        // The app invite goes through Facebook.Unity and is checked by its printed line; it must
        // not leave the loading overlay on.
        Assert.Contains("FB: sent app invite", TestWorld.printed(() => click("FreeChipPanel/BtnInvite"), o => o.Contains("invite")));
        Assert.False(loading.loadingScene.activeSelf);
        click("FreeChipPanel/BtnClose");
        Assert.True(TestWorld.runUntil(() => !l.freeChipPanel.activeSelf && l.lobbyPanel.activeSelf));
    }

    /// <summary>
    /// Choosing the item at row 1 is refused. A cash-out is then added straight on the server, and
    /// the history is expected to show that entry at row 1 with its button text. Row 2 hides its
    /// button, and row 3's button opens a dialog with a card serial and code.
    /// </summary>
    [Fact]
    public void exchangeItemsHistoryPolicyRefine()
    {
        LobbyControll l = login();
        l._showExChange();
        Assert.True(TestWorld.runUntil(() => l.exchangeScene.activeSelf && !l.lobbyPanel.activeSelf));
        click("ExchangeScene/TopToggles/TogItem");
        Transform items = l.itemToSelectPanel.transform.parent;
        Assert.Equal(9, items.childCount);
        Assert.Equal("70M CHIP", texts(items, 1)[2].text);
        Assert.Equal("item_0", items.GetChild(1).GetComponentsInChildren<Image>()[2].sprite.name);
        items.GetChild(1).GetComponentInChildren<Button>().onClick.Invoke();
        waitErr("Bạn chưa đủ điều kiện để đổi Iphone 6");
        player("an").cashOuts.Add(new CashOut { detail = "Viettel 10,000", status = "Đang chờ duyệt", money = "10,000" });
        click("ExchangeScene/TopToggles/TogHistory");
        Transform his = l.exChangeHisElement.transform.parent;
        Assert.True(TestWorld.runUntil(() => his.childCount == 4) && !l.exchangePanelList[1].activeSelf);
        Assert.Equal(new[] { "1", "Viettel 10,000", "Đang chờ duyệt", "10,000", "HỦY" }, Array.ConvertAll(texts(his, 1), t => t.text));
        Assert.False(his.GetChild(2).GetComponentInChildren<Button>(true).gameObject.activeSelf);
        his.GetChild(3).GetComponentInChildren<Button>().onClick.Invoke();
        waitErr("Seri: 10003456789 \n Mã thẻ: 81234567890123");
        click("ExchangeScene/TopToggles/TogPolicy");
        Transform pol = l.exchangePolicyElement.transform.parent;
        Assert.True(TestWorld.runUntil(() => pol.childCount == 3));
        Assert.Equal("3 thẻ/ngày", texts(pol, 2)[1].text);
        click("ExchangeScene/BtnClose");
        Assert.True(TestWorld.runUntil(() => !l.exchangeScene.activeSelf && l.lobbyPanel.activeSelf));
        // With shouldShowRefine set to "1", _showExChange is expected to open the refine panel,
        // which is closed from LoadingGameObject.
        CPlayer.shouldShowRefine = "1";
        l._showExChange();
        Assert.True(loading.refinePanel.activeSelf);
        close("RefinePanel");
        Assert.False(loading.refinePanel.activeSelf);
    }

    /// <summary>
    /// The player starts with no spins, so spinning is refused. Option 1 of the buy list costs
    /// 45,000 for 5 spins: 500,000 - 45,000 = 455,000, shown on both the wheel and the lobby. One
    /// spin leaves 4, and the prize is the server balance minus 455,000, which both the result text
    /// and the lobby balance must show.
    /// </summary>
    [Fact]
    public void luckyWheelBuySpinAndBalance()
    {
        LobbyControll l = login();
        click("LobbyPanel/BtnLuckyWheel");
        Assert.True(TestWorld.runUntil(() => l.luckyWheelPanel.activeSelf && l.blackPanel.activeSelf));
        // The [..5] range compares only the first five wheel texts: spin count, prompt, nickname
        // and two balances.
        Assert.Equal(new[] { "Lượt quay\n0", "Bấm QUAY để bắt đầu!", "an", "500,000", "2,000" }, Array.ConvertAll(l.luckyWheelText, t => t.text)[..5]);
        click("LuckyWheelPanel/BtnSpin");
        waitErr("Bạn đã hết lượt quay.");
        click("LuckyWheelPanel/BtnBuySpin");
        Assert.True(TestWorld.runUntil(() => l.luckyWheelChidlPanel[0].activeSelf));
        Assert.Equal(3, l.luckyWheelDropDown.options.Count);
        Assert.Equal("10,000", l.luckyWheelText[5].text);
        l.luckyWheelDropDown.value = 1;
        Assert.Equal("45,000", l.luckyWheelText[5].text);
        click("LuckyWheelPanel/BuyPanel/BtnBuy");
        waitErr("Giao dịch thành công, bạn có thêm 5 lượt quay may mắn");
        Assert.True(TestWorld.runUntil(() => l.luckyWheelText[3].text == "455,000" && l.chipText.text == "455,000"));
        Assert.Equal("Lượt quay\n5", l.luckyWheelText[0].text);
        click("LuckyWheelPanel/BtnSpin");
        // The spin is recognised by the iTween component on the wheel image, before its result
        // panel appears.
        Assert.True(TestWorld.runUntil(() => l.wheelImage.GetComponent<iTween>() != null && !l.luckyWheelChidlPanel[1].activeSelf));
        Assert.True(TestWorld.runUntil(() => l.luckyWheelChidlPanel[1].activeSelf, 5));
        long prize = player("an").chip - 455000;
        Assert.Equal(App.formatMoney(prize + "") + " CHIP", l.luckyWheelText[1].text);
        Assert.Equal(App.formatMoney(player("an").chip + ""), l.chipText.text);
        Assert.Equal(4, player("an").spins);
        // The chip count is changed only on the server, so the next buy is refused against 100.
        // pushBalance is then sent, and both displays must show 100.
        player("an").chip = 100;
        click("LuckyWheelPanel/BuyPanel/BtnBuy");
        waitErr("Bạn không đủ CHIP để mua.");
        TestWorld.server.pushBalance(player("an"));
        Assert.True(TestWorld.runUntil(() => l.chipText.text == "100" && l.luckyWheelText[3].text == "100"));
    }
}
