/*
 * Plays the slot-machine zone end to end against the in-process server. Each test enters through
 * the lobby and presses the scene's buttons by path. Spin outcomes are made repeatable by
 * reseeding the server's random generator just before the spin button is pressed. Results are
 * checked on three sides: the on-screen texts and sprites, the client's `CPlayer` balances, and
 * the server's slot data (history, pots, glory list, chat) and player record. `click` lets 0.4
 * seconds of engine time pass after each press, so popups and hints have appeared or closed before
 * the next assertion.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlotMachineTests
{
    /// <summary>
    /// Read on every access, so each use finds the controller currently in the scene.
    /// </summary>
    static SlotMachineControllV2 c => TestWorld.find<SlotMachineControllV2>();
    static SlotData slot => TestWorld.server.data.slot;
    static Player an => TestWorld.server.findPlayer("an");

    static GameObject obj(string path)
    {
        return GameObject.Find("SlotMachine/" + path);
    }

    static string text(string path)
    {
        return obj(path).GetComponent<Text>().text;
    }

    static string notice()
    {
        // Returns null rather than failing when no notification popup is on screen.
        GameObject n = obj("NotifyPopup/Text");
        return n == null ? null : n.GetComponent<Text>().text;
    }

    static void click(string path)
    {
        obj(path).GetComponent<Button>().onClick.Invoke();
        EngineHost.RunFor(0.4f);
    }

    /// <summary>
    /// Logs in and enters the slot zone. Unless `firstVisit` is set, the "NewPlayerSlotMachine"
    /// preference is stored first, which skips the first-visit tutorial and trial mode. `late`
    /// delays the server's answers to the enter request.
    /// </summary>
    static void enter(bool firstVisit = false, string user = "an", string pass = "123456", float late = 0)
    {
        TestWorld.login(user, pass);
        if (!firstVisit)
        {
            PlayerPrefs.SetInt("NewPlayerSlotMachine", 1);
        }
        TestWorld.answersLate(() => TestWorld.find<LobbyControll>().enterZone("slotmachine"), late);
        // Entry counts as complete once the chat list holds its 4 rows and the last reel has its 3
        // cells; another 0.3 seconds then lets the layout settle.
        Assert.True(TestWorld.runUntil(() => obj("ChatList") != null && obj("ChatList").transform.childCount == 4 && obj("SlotPanel/Reel4").transform.childCount == 3));
        EngineHost.RunFor(0.3f);
    }

    /// <summary>
    /// Reseeds the server's generator before the press, so the same seed always gives the same
    /// faces and payout.
    /// </summary>
    static void spin(int seed)
    {
        TestWorld.server.random = new System.Random(seed);
        obj("BtnSpin").GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void enterShowsBetJackpotReelsLinesChatAndFirstVisitTrial()
    {
        enter(firstVisit: true);
        // Total bet is bet × lines shown as the table's starting total: 100 × 20 = 2,000, even
        // though the line counter reads 0 during the first-visit trial.
        Assert.Equal("100", text("Bet"));
        Assert.Equal("500,000", text("Jackpot"));
        Assert.Equal("500,000", text("Chip"));
        Assert.Equal("0", text("LineCount"));
        Assert.Equal("2,000", text("TotalBet"));
        Assert.Equal("0", text("FreeSpin"));
        // The mode button's label names the mode it switches to, so it reads the real-play text
        // while the player is in trial.
        Assert.Equal("CHƠI THẬT", text("BtnPlayMode/Text"));
        foreach (string hint in new[] { "HintBet0", "HintBet1", "HintBet2", "HintLine2", "HintLine3", "HintLine4" })
        {
            Assert.NotNull(obj("Hints/" + hint));
        }
        Assert.False(c.slotMachineLineBetPopUp[0].activeSelf);
        for (int r = 0; r < 5; r++)
        {
            foreach (Transform cell in obj("SlotPanel/Reel" + r).transform)
            {
                // Each reel cell is named by its face number, 1 to 7, and the sprite name must
                // match it with the bet level's "copper" prefix.
                Assert.InRange(int.Parse(cell.name), 1, 7);
                Assert.Equal("copper" + cell.name, cell.GetComponent<Image>().sprite.name);
            }
        }
        Assert.Equal(11, c.slotMachinePointLine[19].transform.childCount);
        Transform chat = obj("ChatList").transform;
        Assert.Equal("an: Chào cả nhà", chat.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("<color=yellow>binh</color>: Chúc mọi người nổ hũ!", chat.GetChild(3).GetComponent<Text>().text);
        // Pressing the bet button moves the tutorial on: HintBet3 appears and the earlier hints
        // are removed.
        click("BtnBet");
        Assert.NotNull(obj("Hints/HintBet3"));
        Assert.Null(obj("Hints/HintBet1"));
    }

    [Fact]
    public void trialSpinStopsOnServerFacesShowsWinAndMovesNoChips()
    {
        enter(firstVisit: true);
        click("BtnLines");
        Assert.NotNull(obj("Hints/HintPickLine0"));
        click("PickLinePopup/BtnAll");
        Assert.NotNull(obj("Hints/HintClosePickLine0"));
        click("PickLinePopup/BtnClose");
        Assert.Equal("20", text("LineCount"));
        Assert.NotNull(obj("Hints/HintSpin0"));
        // The spin's server reply is held back 0.8 seconds, so the trial-mode notice can be
        // checked while the reels are still turning.
        TestWorld.answersLate(() => spin(14), 0.8f);
        Assert.Equal("Bạn đang ở chế độ chơi thử.", notice());
        Assert.True(TestWorld.runUntil(() => text("Win") == "800", 10));
        // Rebuilds the server's faces from the same seed: 15 draws from `Next(1, 8)`, three per
        // reel.
        System.Random random = new System.Random(14);
        int[] faces = new int[15];
        for (int i = 0; i < 15; i++)
        {
            faces[i] = random.Next(1, 8);
        }
        for (int r = 0; r < 5; r++)
        {
            for (int k = 0; k < 3; k++)
            {
                // Child k of reel r must show face 3r + 2 − k, so each reel lists its three faces
                // in reverse order. For reel 0, child 0 shows faces[2] and child 2 shows faces[0].
                Assert.Equal(faces[3 * r + 2 - k].ToString(), obj("SlotPanel/Reel" + r).transform.GetChild(k).name);
            }
        }
        // When the trial ends the client returns to real play on its own, and the label flips to
        // the trial text.
        Assert.True(TestWorld.runUntil(() => text("BtnPlayMode/Text") == "CHƠI THỬ", 6));
        Assert.Equal("Bạn đang ở chế độ chơi thật.", notice());
        // A trial spin is recorded in history, but the chip balance stays at 500,000 on the
        // server, in `CPlayer` and on screen.
        Assert.Equal(500000, an.chip);
        Assert.Equal(500000, CPlayer.chipBalance);
        Assert.Equal("500,000", text("Chip"));
        Assert.Single(slot.history);
    }

    [Fact]
    public void realSpinsTakeStakePayBigWinFreeSpinAndJackpot()
    {
        enter();
        Assert.Equal("CHƠI THỬ", text("BtnPlayMode/Text"));
        spin(770);
        // One frame is run so the spin is under way before the mode button is pressed; switching
        // mode during a spin is refused.
        EngineHost.Frame();
        click("BtnPlayMode");
        Assert.Equal("Bạn đang quay, vui lòng chờ quay xong.", notice());
        // Pressing close mid-spin must not leave the scene; `c` is still found afterwards.
        click("BtnClose");
        Assert.NotNull(c);
        Assert.True(TestWorld.runUntil(() => obj("BigWinPopup") != null, 8));
        Assert.Equal("2,200", text("BigWinPopup/Amount"));
        // Seed 770 wins 2,200 on a 2,000 stake, so the balance becomes 500,000 − 2,000 + 2,200 =
        // 500,200. The jackpot grows by 40 and one free spin is awarded.
        Assert.True(TestWorld.runUntil(() => text("FreeSpin") == "1" && text("Jackpot") == "500,040" && CPlayer.chipBalance == 500200));
        Assert.Equal(500200, an.chip);
        Assert.True(TestWorld.runUntil(() => c.slotMachineGloryElement.transform.parent.childCount == 4, 8));
        Assert.Equal("500,200", text("Chip"));
        Assert.Equal("2,200", text("Win"));
        // Seed 2850 uses the free spin and hits the jackpot, giving 500,200 + 500,040 = 1,000,240.
        // The jackpot resets to 500,000 and the free spins drop to 0.
        spin(2850);
        Assert.True(TestWorld.runUntil(() => obj("JackpotPopup") != null, 8));
        Assert.Equal("500,040", text("JackpotPopup/Amount"));
        Assert.True(TestWorld.runUntil(() => text("FreeSpin") == "0" && text("Jackpot") == "500,000" && CPlayer.chipBalance == 1000240));
        click("JackpotPopup/BtnClose");
        Assert.Null(obj("JackpotPopup"));
        // The glory list and history are newest first: history[0] is the free spin with stake 0,
        // history[1] the paid 2,000 spin.
        Assert.Equal(new[] { "an nổ hũ 500,040 Chip mức 100", "an thắng lớn 2,200 Chip mức 100" }, slot.glory.GetRange(0, 2));
        Assert.Equal(0, slot.history[0].stake);
        Assert.Equal(2000, slot.history[1].stake);
        Assert.Equal(500000, slot.pots[100]);
    }

    [Fact]
    public void betPopupShowsEachBetAndChangeUsesItsFreeSpins()
    {
        enter();
        // The bet popup's jackpot values come from a server reply, held back 0.5 seconds here, so
        // the test waits for the last one.
        TestWorld.answersLate(() => click("BtnBet"), 0.5f);
        Assert.True(TestWorld.runUntil(() => text("BetPopup/Bet2/Jackpot") == "50,000,000"));
        Assert.Equal("MỨC: 1,000", text("BetPopup/Bet1/Value"));
        Assert.Equal("5,000,000", text("BetPopup/Bet1/Jackpot"));
        click("BetPopup/Bet1");
        Assert.Null(obj("BetPopup"));
        Assert.Equal("1,000", text("Bet"));
        Assert.Equal("5,000,000", text("Jackpot"));
        // Switching to bet 1,000 restores that bet's saved state: 2 free spins and 5 lines, so the
        // total bet is 1,000 × 5 = 5,000.
        Assert.Equal("2", text("FreeSpin"));
        Assert.Equal("5", text("LineCount"));
        Assert.Equal("5,000", text("TotalBet"));
        // The background, reel faces and line markers all switch to the silver set for this bet.
        Assert.Equal("bg_silver_0", c.slotMachineBgObjectImage[0].sprite.name);
        Assert.True(c.slotMachineBgObjectImage[9].GetComponent<Animator>().enabled);
        Assert.StartsWith("silver", obj("SlotPanel/Reel0").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("bg_silver_2", obj("LineLeft1").GetComponent<Image>().sprite.name);
        Assert.Equal("line_silver_off", obj("LineLeft6").GetComponent<Image>().sprite.name);
        // While free spins remain, mode, bet and line changes are each refused with the same
        // notice.
        foreach (string button in new[] { "BtnPlayMode", "BtnBet", "BtnLines" })
        {
            click(button);
            Assert.Equal("Bạn còn lượt quay miễn phí, vui lòng quay hết.", notice());
        }
        spin(0);
        Assert.True(TestWorld.runUntil(() => obj("FailPopup") != null, 8));
        Assert.Equal("1", text("FreeSpin"));
        // A free spin costs no chips and leaves the 1,000 pot unchanged; the server's free-spin
        // count for that bet drops from 2 to 1.
        Assert.Equal(1, an.slotFree.Find(f => f.bet == 1000).count);
        Assert.Equal(500000, an.chip);
        Assert.Equal(5000000, slot.pots[1000]);
    }

    [Fact]
    public void pickLinePopupPicksEvenOddOneAndCancelThenRefusesEmptyAndTrial()
    {
        enter();
        Assert.Equal("20", text("LineCount"));
        click("BtnLines");
        click("PickLinePopup/BtnEven");
        Assert.NotNull(obj("PickLinePopup/Line2/Picked"));
        Assert.Null(obj("PickLinePopup/Line1/Picked"));
        Assert.Equal("line_left_off", obj("LineLeft1").GetComponent<Image>().sprite.name);
        Assert.Equal("line_right_on", obj("LineRight20").GetComponent<Image>().sprite.name);
        click("PickLinePopup/BtnClose");
        Assert.Equal("10", text("LineCount"));
        Assert.Equal("1,000", text("TotalBet"));
        click("BtnLines");
        click("PickLinePopup/BtnOdd");
        Assert.NotNull(obj("PickLinePopup/Line1/Picked"));
        click("PickLinePopup/BtnCancel");
        click("PickLinePopup/Line5");
        click("PickLinePopup/Line7");
        click("PickLinePopup/Line5/Picked");
        Assert.Equal("line_left_off", obj("LineLeft5").GetComponent<Image>().sprite.name);
        Assert.Equal("line_left_on", obj("LineLeft7").GetComponent<Image>().sprite.name);
        click("PickLinePopup/BtnClose");
        Assert.Equal("1", text("LineCount"));
        Assert.Equal("100", text("TotalBet"));
        click("BtnLines");
        click("PickLinePopup/BtnCancel");
        click("PickLinePopup/BtnClose");
        // With no lines picked the total is 0 and the spin is refused with a notice instead of a
        // request.
        Assert.Equal("0", text("TotalBet"));
        click("BtnSpin");
        Assert.Equal("Bạn chưa chọn dòng cược", notice());
        click("BtnPlayMode");
        Assert.Equal("CHƠI THẬT", text("BtnPlayMode/Text"));
        Assert.Equal("Bạn đang ở chế độ chơi thử.", notice());
        Assert.Equal("20", text("LineCount"));
        click("BtnLines");
        click("PickLinePopup/BtnEven");
        Assert.Equal("Bạn đang ở chế độ chơi thử,không được chọn dòng.", notice());
        Assert.NotNull(obj("PickLinePopup/Line1/Picked"));
    }

    [Fact]
    public void notEnoughChipsAsksPhoneAuthenticationThenRecharge()
    {
        // This account has only 50 chips, below the 2,000 stake.
        enter(user: "cuong", pass: "abc123");
        click("BtnSpin");
        Assert.Equal(0, c.confirmPanel.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal("Bạn không đủ 2,000 Chip để chơi!", text("ConfirmPanel/Text"));
        click("ConfirmPanel/BtnOk");
        // With no phone number on record, confirming the shortage first opens the
        // phone-authentication prompt.
        Assert.True(TestWorld.runUntil(() => text("ConfirmPanel/Text").StartsWith("- Xác thực số điện thoại")));
        click("ConfirmPanel/BtnOk");
        Assert.True(CPlayer.needRetryToLoadPhone);
        // Once a phone number is known, the same shortage path opens the recharge panel instead.
        CPlayer.phoneNumber = "0901234567";
        click("BtnSpin");
        click("ConfirmPanel/BtnOk");
        Assert.True(LoadingControl.instance.rechargePanel.activeSelf);
        Assert.Single(slot.history);
        Assert.Equal(50, TestWorld.server.findPlayer("cuong").chip);
    }

    [Fact]
    public void autoSpinSpinsAgainUntilCancelledAndIsRefusedInTrial()
    {
        enter();
        click("BtnAutoSpin");
        Assert.Equal("HỦY", text("BtnAutoSpin/Text"));
        Assert.Equal("auto_on", c.slotMachineAutoSpinImage.sprite.name);
        spin(0);
        // Auto spin keeps requesting spins after each result; the test waits until three spins are
        // in history.
        Assert.True(TestWorld.runUntil(() => slot.history.Count == 3, 15));
        click("BtnAutoSpin");
        Assert.Equal("TỰ QUAY", text("BtnAutoSpin/Text"));
        // Cancelling stops the loop after the current spin. Four more seconds confirm that no
        // fourth spin is recorded.
        Assert.True(TestWorld.runUntil(() => obj("FailPopup") != null, 8));
        EngineHost.RunFor(4f);
        Assert.Equal(3, slot.history.Count);
        Assert.Equal(496000, an.chip);
        Assert.Equal("500,080", text("Jackpot"));
        click("BtnPlayMode");
        // Auto spin is refused in trial and its label stays unchanged.
        click("BtnAutoSpin");
        Assert.Equal("Bạn đang ở chế độ chơi thử nên không sử dụng được chức năng này.", notice());
        Assert.Equal("TỰ QUAY", text("BtnAutoSpin/Text"));
    }

    [Fact]
    public void historyRulesGloryChatSettingAndClose()
    {
        enter(late: 1.2f);
        Assert.Equal(3000, obj("ChatList").GetComponent<RectTransform>().anchoredPosition.y);
        click("BtnHistory");
        Assert.True(TestWorld.runUntil(() => obj("HistoryPopup/List").transform.childCount == 3));
        Text[] row = obj("HistoryPopup/List").transform.GetChild(2).GetComponentsInChildren<Text>();
        // Row cells in display order; the third row shows the oldest of the three history entries.
        Assert.Equal(new[] { "1", "09/12 20:15:00", "100", "2,000", "500" }, Array.ConvertAll(row, t => t.text));
        click("HistoryPopup/BtnClose");
        Assert.False(c.slotMachinePopupHistory.activeSelf);
        click("BtnRules");
        Assert.Equal(Vector2.zero, obj("RulesPopup").GetComponent<RectTransform>().anchoredPosition);
        click("RulesPopup/BtnClose");
        Assert.False(c.slotMachinePopupRules.activeSelf);
        click("GloryTab");
        // Switching tab removes the other tab's list object instead of only hiding it, so `obj`
        // finds nothing.
        Assert.Null(obj("ChatList"));
        Assert.True(TestWorld.runUntil(() => obj("GloryList").transform.childCount == 3));
        Assert.Equal("binh nổ hũ 520,000 Chip mức 100", obj("GloryList").transform.GetChild(1).GetComponent<Text>().text);
        click("ChatTab");
        Assert.Null(obj("GloryList"));
        Assert.True(TestWorld.runUntil(() => obj("ChatList").transform.childCount == 4));
        obj("ChatInput/Input").GetComponent<InputField>().text = "Xin chào";
        click("ChatInput/BtnSend");
        // Sending clears the input immediately. The new line shows up only after the server echoes
        // it, and it is stored first in the server's chat list.
        Assert.Equal("", obj("ChatInput/Input").GetComponent<InputField>().text);
        Assert.True(TestWorld.runUntil(() => obj("ChatList").transform.childCount == 5));
        Assert.Equal("an: Xin chào", obj("ChatList").transform.GetChild(4).GetComponent<Text>().text);
        Assert.Equal("Xin chào", slot.chats[0].text);
        click("BtnSetting");
        Assert.True(LoadingControl.instance.settingPanel.activeSelf);
        click("BtnClose");
        Assert.True(TestWorld.runUntil(() => TestWorld.find<LobbyControll>() != null));
        Assert.Equal("SlotMachine", CPlayer.preScene);
    }
}
