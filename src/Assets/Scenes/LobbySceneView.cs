/*
 * Builds the lobby canvas in code and wires it to a LobbyControll on the root. The main panel gets
 * player texts, one button per game zone and buttons for the side panels. The friend list, chart,
 * free chip, exchange and lucky wheel panels follow, each with a close button routed back through
 * the control. Row and element templates are built once and stored in control fields, either under
 * a Prefabs node or inside each list. list, element and tabs are the shared helpers: tabs groups
 * toggles and reports the chosen index, and element builds a template from child names.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LobbySceneView
{
    public static void build()
    {
        GameObject root = ViewKit.node("LobbyCanvas", null);
        Transform t = root.transform;
        LobbyControll c = root.AddComponent<LobbyControll>();
        c.LobbyScene = root;
        // Sprite arrays are filled by name prefix and count, for example friend_btn_ with 5;
        // c.sprts holds only btn_cancel.
        c.sprts = new Sprite[] { ViewKit.sprite("btn_cancel") };
        c.listBtn = ViewKit.sprites("friend_btn_", 5);
        c.topRichElementSprites = ViewKit.sprites("top_rich_", 5);
        c.exChange_cardType = ViewKit.sprites("card_type_", 3);
        c.itemSpriteList = ViewKit.sprites("item_", 8);

        c.lobbyPanel = ViewKit.node("LobbyPanel", t);
        Transform lp = c.lobbyPanel.transform;
        c.avatar_img = ViewKit.button("Avatar", lp, c.openPlayerInfo).image;
        c.userNameText = ViewKit.text("UserName", lp);
        c.chipText = ViewKit.text("Chip", lp);
        c.manText = ViewKit.text("Man", lp);
        c.headline_text = ViewKit.text("Headline", lp);
        // unreadTxt is the Unread text inside a Badge node inside the messenger button, so the
        // badge sits on that button.
        c.unreadTxt = ViewKit.text("Unread", ViewKit.node("Badge", ViewKit.button("BtnMessenger", lp, c.openMessenger).transform, false).transform);
        c.checkCurrNotiObj = ViewKit.node("CurrNoti", lp, false);
        c.btnList = new Button[]
        {
            ViewKit.button("BtnExchange", lp, c._showExChange), ViewKit.button("BtnRecharge", lp, () => c.showRechargeScene(true)),
            ViewKit.button("BtnFreeChip", lp, () => c.showFreeChip(true)), ViewKit.button("BtnLuckyWheel", lp, () => c.showLuckyWheelPanel(true))
        };
        // The exchange and lucky wheel buttons, at indices 0 and 3 of btnList, start hidden; the
        // two in the middle stay visible.
        c.btnList[0].gameObject.SetActive(false);
        c.btnList[3].gameObject.SetActive(false);
        Transform games = ViewKit.node("Games", lp).transform;
        // Each zone name becomes both the button's name and the argument of enterZone; foreach
        // gives each lambda its own zone, so clicking xocdia enters xocdia.
        foreach (string zone in new[] { "tlmn", "xocdia", "maubinh", "phom", "xito", "xidach", "chan", "poker", "slotmachine" })
        {
            ViewKit.button(zone, games, () => c.enterZone(zone));
        }
        ViewKit.button("BtnIQuay", lp, c.showIQuay);
        ViewKit.button("BtnDapTrung", lp, c.showDapTrung);
        ViewKit.button("BtnTaiXiu", lp, c.showTaiXiu);
        // the list's rows are filled only while its panel is active, so the button shows it before the first page arrives
        ViewKit.button("BtnFriends", lp, c.openFriendList).onClick.AddPersistentListener(() => c.friendListPanel.SetActive(true));
        ViewKit.button("BtnCharts", lp, () => c.oPenCharts(true));
        ViewKit.button("BtnEvent", lp, () => c.showEventPanel(true));
        ViewKit.button("BtnFanpage", lp, c.oPenFanpage);
        ViewKit.button("BtnSetting", lp, c.openSettingPanel);
        ViewKit.button("BtnBack", lp, c.back);
        c.blackPanel = ViewKit.node("BlackPanel", t, false);

        Transform fl = ViewKit.node("FriendList", t).transform;
        c.friendListAnim = fl.gameObject.AddComponent<Animator>();
        c.friendListPanel = ViewKit.node("FriendListPanel", fl, false);
        Transform flp = c.friendListPanel.transform;
        ViewKit.button("BtnClose", flp, c.closeFriendList);
        // Tab index 0 is friends and 1 is groups, and changeTopToggle receives that index.
        Toggle[] top = tabs(flp, "TopToggles", new[] { "TogFriend", "TogGroup" }, c.changeTopToggle);
        c.friendTopToggle = top[0];
        c.groupTopToggle = top[1];
        c.friendPanel = ViewKit.node("FriendPanel", flp);
        Transform fp = c.friendPanel.transform;
        c.searchInput = ViewKit.input("Search", fp);
        ViewKit.button("BtnSearch", fp, c.searchUser);
        c.friendListContent = ViewKit.node("Content", fp);
        c.pageText = ViewKit.text("PageText", fp);
        string[] pages = { "BtnFirst", "BtnPrev", "BtnNext", "BtnLast" };
        for (int i = 0; i < 4; i++)
        {
            // BtnFirst, BtnPrev, BtnNext and BtnLast pass codes 1 to 4 to changePage; n is copied
            // so each button keeps its own code.
            int n = i + 1;
            ViewKit.button(pages[i], fp, () => c.changePage(n));
        }
        c.groupPanel = ViewKit.node("GroupPanel", flp, false);
        c.botBtnPanel = ViewKit.node("BotBtnPanel", flp);
        // first is 1, so TogFriends rather than TogAdd starts on; the returned array keeps the
        // order Add, Friends, Invite.
        Toggle[] bot = tabs(c.botBtnPanel.transform, "Tabs", new[] { "TogAdd", "TogFriends", "TogInvite" }, c.switchBotToggle, 1);
        c.addFriendToggle = bot[0];
        c.friendListToggle = bot[1];
        c.inviteToggle = bot[2];
        // Row and element templates sit under Prefabs; the friend element is clickable and carries
        // two images, two texts and two buttons.
        Transform prefabs = ViewKit.node("Prefabs", t, false).transform;
        c.rowFriendListContent = ViewKit.node("FriendRow", prefabs);
        c.emptyElementContent = ViewKit.node("EmptyElement", prefabs);
        c.elementFriendListContent = element("FriendElement", prefabs, true, new[] { "Frame", "Avatar" }, new[] { "NickName", "Status" }, "Btn1", "Btn2");

        c.chartPanel = ViewKit.node("ChartPanel", t, false);
        Transform cp = c.chartPanel.transform;
        string[] charts = { "TogRich", "TogXocDia", "TogEggy" };
        c.chartTopTogLs = new Toggle[3];
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            // Chart toggles share no group and only TogRich starts on; changeTopChartTog gets 0
            // for rich, 1 for XocDia and 2 for Eggy.
            c.chartTopTogLs[i] = ViewKit.toggle(charts[i], cp, i == 0, on => c.changeTopChartTog(id));
        }
        c.chartMidPanelLs = new GameObject[] { ViewKit.node("RichPanel", cp), ViewKit.node("GamePanel", cp, false) };
        // Each chart template goes into a List node under its panel: the rich one into panel 0 and
        // the game one into panel 1.
        c.topRichElement = element("TopRichElement", list(c.chartMidPanelLs[0]), false, new[] { "Rank", "Avatar", "Frame", "Sex" }, new[] { "NickName", "Status", "Chip" });
        c.topGameEle = element("TopGameElement", list(c.chartMidPanelLs[1]), false, new[] { "Rank", "Avatar" }, new[] { "NickName", "Status", "Rate", "Score" });
        ViewKit.button("BtnClose", cp, () => c.oPenCharts(false));

        c.freeChipPanel = ViewKit.node("FreeChipPanel", t, false);
        Transform fc = c.freeChipPanel.transform;
        c.authenPanel = ViewKit.node("AuthenPanel", fc);
        ViewKit.button("BtnAuthen", c.authenPanel.transform, c.doAuthen);
        ViewKit.button("BtnFreeChip", fc, c._showFreeChip);
        ViewKit.button("BtnShare", fc, c.shareFB);
        ViewKit.button("BtnInvite", fc, c.fbInvite);
        ViewKit.button("BtnClose", fc, () => c.showFreeChip(false));

        c.exchangeScene = ViewKit.node("ExchangeScene", t, false);
        Transform ex = c.exchangeScene.transform;
        c.exchangeTopTogList = tabs(ex, "TopToggles", new[] { "TogCard", "TogItem", "TogHistory", "TogPolicy" }, c.changeExchangeTopTog);
        c.exchangePanelList = new GameObject[] { ViewKit.node("CardPanel", ex), ViewKit.node("ItemPanel", ex, false), ViewKit.node("HistoryPanel", ex, false), ViewKit.node("PolicyPanel", ex, false) };
        Transform card = c.exchangePanelList[0].transform;
        c.carTypeTogList = tabs(card, "CardTypes", new[] { "TogType0", "TogType1", "TogType2" }, c.changeCardTypeTog);
        c.toggleBack = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // toggleBack holds the Image of each card type toggle, and each one gets a Label text.
            c.toggleBack[i] = c.carTypeTogList[i].GetComponent<Image>();
            ViewKit.text("Label", c.toggleBack[i].transform);
        }
        // The money element is clickable and has no images; its three texts are Value, Equal and
        // Cost.
        c.moneyToSelectPanel = element("MoneyElement", list(card.gameObject), true, new string[0], new[] { "Value", "Equal", "Cost" });
        c.noteText = ViewKit.text("Note", card);
        c.itemToSelectPanel = element("ItemElement", list(c.exchangePanelList[1]), false, new[] { "Frame", "Icon" }, new[] { "Name", "Equal", "Cost" }, "BtnExchange");
        c.exChangeHisElement = element("HistoryElement", list(c.exchangePanelList[2]), false, new string[0], new[] { "Stt", "Detail", "Status", "Money" });
        // The detail button has no action, only the label XEM.
        ViewKit.button("BtnDetail", c.exChangeHisElement.transform, null, "XEM");
        c.exchangePolicyElement = element("PolicyElement", list(c.exchangePanelList[3]), false, new string[0], new[] { "Vip", "Limit", "Max", "Note" });
        ViewKit.button("BtnClose", ex, () => c.showExchange(false));

        c.luckyWheelPanel = ViewKit.node("LuckyWheelPanel", t, false);
        Transform lw = c.luckyWheelPanel.transform;
        c.wheelImage = ViewKit.image("Wheel", lw, ViewKit.sprite("lucky_wheel"));
        c.luckyWheelAvarImage = ViewKit.image("Avatar", lw);
        c.luckyWheelChidlPanel = new GameObject[] { ViewKit.node("BuyPanel", lw, false), ViewKit.node("PrizePanel", lw) };
        Transform buy = c.luckyWheelChidlPanel[0].transform;
        // luckyWheelText order is fixed: 0 Spins, 1 Prize, 2 NickName, 3 Chip, 4 Man, 5 Price.
        // Prize sits in the prize panel and Price in the buy panel.
        c.luckyWheelText = new Text[]
        {
            ViewKit.text("Spins", lw), ViewKit.text("Prize", c.luckyWheelChidlPanel[1].transform), ViewKit.text("NickName", lw),
            ViewKit.text("Chip", lw), ViewKit.text("Man", lw), ViewKit.text("Price", buy)
        };
        c.luckyWheelDropDown = ViewKit.dropdown("Packages", buy);
        // buySpin gets 2 from BtnBuy, 1 from BtnCancel and 0 from BtnBuySpin on the wheel itself.
        ViewKit.button("BtnBuy", buy, () => c.buySpin(2));
        ViewKit.button("BtnCancel", buy, () => c.buySpin(1));
        ViewKit.button("BtnSpin", lw, c.turnLuckyWheel);
        ViewKit.button("BtnBuySpin", lw, () => c.buySpin(0));
        ViewKit.button("BtnClose", lw, () => c.showLuckyWheelPanel(false));
    }

    /// <summary>
    /// Adds a child named List to the panel and returns its transform, where the element templates
    /// are placed.
    /// </summary>
    static Transform list(GameObject panel)
    {
        return ViewKit.node("List", panel.transform).transform;
    }

    /// <summary>
    /// The root is a button's image when clickable, otherwise a plain image. Images, texts and
    /// buttons are added as its children in that order, and the root GameObject is returned.
    /// </summary>
    static GameObject element(string name, Transform parent, bool clickable, string[] images, string[] texts, params string[] buttons)
    {
        Transform e = (clickable ? ViewKit.button(name, parent).image : ViewKit.image(name, parent)).transform;
        Array.ForEach(images, n => ViewKit.image(n, e));
        Array.ForEach(texts, n => ViewKit.text(n, e));
        Array.ForEach(buttons, n => ViewKit.button(n, e));
        return e.gameObject;
    }

    /// <summary>
    /// Creates a named node with a ToggleGroup and one toggle per name; only index first starts on,
    /// 0 by default. The lambda ignores the toggle value and passes the copied index, so the second
    /// toggle calls onOn(1).
    /// </summary>
    static Toggle[] tabs(Transform parent, string name, string[] names, Action<int> onOn, int first = 0)
    {
        Transform p = ViewKit.node(name, parent).transform;
        ToggleGroup group = p.gameObject.AddComponent<ToggleGroup>();
        Toggle[] list = new Toggle[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            int id = i;
            list[i] = ViewKit.toggle(names[i], p, i == first, on => onOn(id));
            list[i].group = group;
        }
        return list;
    }
}
