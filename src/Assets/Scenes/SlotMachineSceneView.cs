/*
 * Builds the slot machine scene in code and fills a SlotMachineControllV2 on the root with its
 * widgets, templates, popups and sprites. Arrays indexed by line, reel or bet are built in loops
 * where the index sets both the object name and the value the click passes to the control. The
 * pick line popup reuses the side line buttons built earlier. Templates and popups are kept hidden
 * through the helpers hidden and popup, while row, hints, listElement and faces build repeated
 * children by name. Sprites come in three tiers, copper, silver and gold, each with its own
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public static class SlotMachineSceneView
{
    public static void build()
    {
        GameObject root = ViewKit.node("SlotMachine", null);
        Transform t = root.transform;
        SlotMachineControllV2 c = root.AddComponent<SlotMachineControllV2>();

        Transform bg = ViewKit.node("Background", t).transform;
        // Seventeen background images, Bg0 to Bg16; only Bg9 gets an Animator, and it is added
        // disabled.
        c.slotMachineBgObjectImage = new Image[17];
        for (int i = 0; i < 17; i++)
        {
            c.slotMachineBgObjectImage[i] = ViewKit.image("Bg" + i, bg);
        }
        c.slotMachineBgObjectImage[9].gameObject.AddComponent<Animator>().enabled = false;
        c.slotMachineLineLeftObject = new GameObject[10];
        c.slotMachineLineRightObject = new GameObject[10];
        // Side buttons show 1-based labels but pass 0-based line indices: for i = 3, LineLeft4
        // calls slotMachineShowLine(3) and LineRight14 calls slotMachineShowLine(13).
        for (int i = 0; i < 10; i++)
        {
            int n = i;
            c.slotMachineLineLeftObject[i] = ViewKit.button("LineLeft" + (i + 1), t, () => c.slotMachineShowLine(n), (i + 1).ToString()).gameObject;
            c.slotMachineLineRightObject[i] = ViewKit.button("LineRight" + (i + 11), t, () => c.slotMachineShowLine(n + 10), (i + 11).ToString()).gameObject;
        }

        GameObject panel = ViewKit.node("SlotPanel", t);
        panel.AddComponent<HorizontalLayoutGroup>();
        // A 900 by 480 panel with a horizontal layout holds the five reel nodes Reel0 to Reel4;
        // slotMachinePanle is a one-element array holding the same panel.
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(900, 480);
        c.slotMachinePanelSlot = panel;
        c.slotMachinePanle = new GameObject[] { panel };
        c.slotMachineContentPanel = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            c.slotMachineContentPanel[i] = ViewKit.node("Reel" + i, panel.transform);
        }
        // SlotElement is a hidden template with a hidden Glow child.
        Image element = ViewKit.image("SlotElement", t);
        ViewKit.image("Glow", element.transform).gameObject.SetActive(false);
        element.gameObject.SetActive(false);
        c.slotMachineSlotElement = element.gameObject;

        Transform lines = ViewKit.node("PointLines", t).transform;
        c.slotMachinePointLine = new GameObject[20];
        c.slotMachinePointLineWinner = new GameObject[20];
        // Line1 to Line20 and WinLine1 to WinLine20 are stored at indices 0 to 19.
        for (int i = 0; i < 20; i++)
        {
            c.slotMachinePointLine[i] = ViewKit.node("Line" + (i + 1), lines, false);
            c.slotMachinePointLineWinner[i] = ViewKit.node("WinLine" + (i + 1), lines, false);
        }
        // hidden returns its argument, so each template is hidden and stored in one step.
        c.slotMachinePointLineElement = hidden(ViewKit.image("LineElement", t).gameObject);
        c.slotMachinePointCircleElement = hidden(ViewKit.image("CircleElement", t).gameObject);

        Button play = ViewKit.button("BtnPlayMode", t, c.slotMachineSetPlayMode, "CHƠI THỬ");
        // The Image of the play mode button and of the auto spin button is kept in the control.
        c.slotMachinePlayImage = play.GetComponent<Image>();
        Button auto = ViewKit.button("BtnAutoSpin", t, c.slotMachineAutoSpin, "TỰ QUAY");
        c.slotMachineAutoSpinImage = auto.GetComponent<Image>();
        ViewKit.button("BtnSpin", t, c.slotMachineStart, "QUAY");
        ViewKit.button("BtnLines", t, () => c.slotMachineShowPopUpPickLine(true), "DÒNG");
        ViewKit.button("BtnBet", t, () => c.slotMachineShowValueBet(true), "MỨC CƯỢC");
        ViewKit.button("BtnHistory", t, () => c.slotMachineShowHistory(true), "LỊCH SỬ");
        ViewKit.button("BtnRules", t, () => c.slotMachineShowRules(true), "LUẬT CHƠI");
        ViewKit.button("BtnSetting", t, c.slotMachineSetting);
        ViewKit.button("BtnClose", t, c.slotMachineClose);

        Transform hint = ViewKit.node("Hints", t).transform;
        // Hint counts per kind: six bet, five line, three pick line, two close pick line and two
        // spin, named like HintBet0.
        c.slotMachineNewUserBet = hints("HintBet", hint, 6);
        c.slotMachineNewUserLine = hints("HintLine", hint, 5);
        c.slotMachineNewUserPickLine = hints("HintPickLine", hint, 3);
        c.slotMachineNewUserClosePickLine = hints("HintClosePickLine", hint, 2);
        c.slotMachineNewUserSpin = hints("HintSpin", hint, 2);

        c.slotMachineBlackPanel = ViewKit.node("BlackPanel", t, false);
        GameObject pick = popup("PickLinePopup", t);
        c.slotMachinePopUpPickLine = pick;
        ViewKit.button("BtnEven", pick.transform, () => c.slotMachineShowLineActivePick("even"), "CHẴN");
        ViewKit.button("BtnOdd", pick.transform, () => c.slotMachineShowLineActivePick("odd"), "LẺ");
        ViewKit.button("BtnAll", pick.transform, () => c.slotMachineShowLineActivePick("all"), "TẤT CẢ");
        ViewKit.button("BtnCancel", pick.transform, () => c.slotMachineShowLineActivePick("cancel"), "BỎ CHỌN");
        ViewKit.button("BtnClose", pick.transform, () => c.slotMachineShowPopUpPickLine(false));
        c.slotMachineLine = new GameObject[20];
        c.slotMachineLineBetPopUp = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            int n = i + 1;
            // Inside the pick popup n is 1-based: Line5 calls slotMachineShowLineActivePopUp(true)
            // and then slotMachineShowLineActiveNumberPopUp(5), and its Picked child makes the
            // same calls with false.
            Transform line = ViewKit.button("Line" + n, pick.transform, () => { c.slotMachineShowLineActivePopUp(true); c.slotMachineShowLineActiveNumberPopUp(n); }, n.ToString()).transform;
            c.slotMachineLineBetPopUp[i] = ViewKit.button("Picked", line, () => { c.slotMachineShowLineActivePopUp(false); c.slotMachineShowLineActiveNumberPopUp(n); }).gameObject;
            // slotMachineLine reuses the side buttons, so they must be built above: index 12 maps
            // to slotMachineLineRightObject[2], named LineRight13.
            c.slotMachineLine[i] = i < 10 ? c.slotMachineLineLeftObject[i] : c.slotMachineLineRightObject[i - 10];
        }

        GameObject history = popup("HistoryPopup", t);
        c.slotMachinePopupHistory = history;
        Transform rows = ViewKit.node("List", history.transform).transform;
        // Two history row templates with the same five columns, the second named RowColor.
        c.slotMachineHistoryElement = row("Row", rows);
        c.slotMachineHistoryElementColor = row("RowColor", rows);
        ViewKit.button("BtnClose", history.transform, () => c.slotMachineShowHistory(false));

        GameObject bet = popup("BetPopup", t);
        c.slotMachinePopupValueBet = bet;
        c.slotMachineValueBet = new Text[3];
        c.slotMachineMoneyBottleValueBet = new Text[3];
        int[] bets = { 100, 1000, 10000 };
        for (int i = 0; i < 3; i++)
        {
            // Bet0, Bet1 and Bet2 pass 100, 1000 and 10000; value is copied so each lambda keeps
            // its own amount.
            int value = bets[i];
            Transform b = ViewKit.button("Bet" + i, bet.transform, () => c.slotMachineChangeValueBet(value)).transform;
            c.slotMachineValueBet[i] = ViewKit.text("Value", b);
            c.slotMachineMoneyBottleValueBet[i] = ViewKit.text("Jackpot", b);
        }
        ViewKit.button("BtnClose", bet.transform, () => c.slotMachineShowValueBet(false));

        GameObject rules = popup("RulesPopup", t);
        c.slotMachinePopupRules = rules;
        ViewKit.text("Text", rules.transform, "Chọn mức cược và các dòng rồi bấm QUAY. Từ 3 hình giống nhau liên tiếp từ trái sang trên một dòng là thắng theo bảng thưởng; 5 hình hũ trên một dòng là nổ hũ. Chơi thử không mất Chip.");
        ViewKit.button("BtnClose", rules.transform, () => c.slotMachineShowRules(false));

        c.slotMachinePopupWinnerBigger = ViewKit.node("BigWinPopup", t, false);
        c.slotMachineWinnerBiggerAnimator = c.slotMachinePopupWinnerBigger.AddComponent<Animator>();
        c.slotMachinePopupBrokeMoneyBottle = ViewKit.node("JackpotPopup", t, false);
        c.slotMachineBrokeMoneyBottleAnimator = c.slotMachinePopupBrokeMoneyBottle.AddComponent<Animator>();
        ViewKit.button("BtnClose", c.slotMachinePopupBrokeMoneyBottle.transform, () => c.slotMachinbeShowBrokeMoneyBottle(false));
        c.slotMachinePopupNotify = ViewKit.node("NotifyPopup", t, false);
        ViewKit.text("Text", c.slotMachinePopupNotify.transform);
        c.slotMachinePopupFail = ViewKit.node("FailPopup", t, false);
        ViewKit.text("Text", c.slotMachinePopupFail.transform, "Chúc bạn may mắn lần sau!");

        Button gloryTab = ViewKit.button("GloryTab", t, c.slotMachineGlory, "VINH DANH");
        GameObject gloryList = ViewKit.node("GloryList", t, false);
        // The glory and chat panel arrays hold the tab button first and then the lists; each list
        // gets one hidden Text template.
        c.slotMachineGloryPanel = new GameObject[] { gloryTab.gameObject, gloryList };
        c.slotMachineGloryElement = listElement("GloryElement", gloryList.transform);
        Button chatTab = ViewKit.button("ChatTab", t, c.slotMachineChat, "CHAT");
        GameObject chatList = ViewKit.node("ChatList", t);
        GameObject chatInput = ViewKit.node("ChatInput", t);
        c.slotMachineChatPanel = new GameObject[] { chatTab.gameObject, chatList, chatInput };
        c.slotMachineChatElement = listElement("ChatElement", chatList.transform);
        c.slotMachineChatSend = ViewKit.input("Input", chatInput.transform);
        ViewKit.button("BtnSend", chatInput.transform, c.slotMachineSendChat, "GỬI");

        // slotMachineText indices are fixed: 0 Chip, 1 Jackpot, 2 Bet, 3 LineCount, 4 Win, 5
        // TotalBet, 6 FreeSpin, 7 play mode label, 8 big win amount, 9 jackpot amount, 10 auto
        // spin label. Writing index 7 or 10 therefore replaces a button label.
        c.slotMachineText = new Text[]
        {
            ViewKit.text("Chip", t), ViewKit.text("Jackpot", t), ViewKit.text("Bet", t), ViewKit.text("LineCount", t), ViewKit.text("Win", t),
            ViewKit.text("TotalBet", t), ViewKit.text("FreeSpin", t), play.GetComponentInChildren<Text>(),
            ViewKit.text("Amount", c.slotMachinePopupWinnerBigger.transform), ViewKit.text("Amount", c.slotMachinePopupBrokeMoneyBottle.transform),
            auto.GetComponentInChildren<Text>()
        };

        GameObject confirm = ViewKit.image("ConfirmPanel", t).gameObject;
        // The confirm panel is placed at y 1050, unlike the 960 used for popups, and it stays
        // active; okButton gets no listener here.
        confirm.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1050);
        c.confirmPanel = confirm;
        c.confirmText = ViewKit.text("Text", confirm.transform);
        c.okButton = ViewKit.button("BtnOk", confirm.transform, null, "OK");
        ViewKit.button("BtnClose", confirm.transform, () => c._showDialog(false));

        // On and off sprites for auto spin, play mode and the line buttons; the 1000 and 10000
        // fields use silver and gold sprites.
        c.slotMachineAutoSpinActive = ViewKit.sprite("auto_on");
        c.slotMachineAutoSpinNonActive = ViewKit.sprite("auto_off");
        c.slotMachinePlayRealImage = ViewKit.sprite("play_real");
        c.slotMachinePlayTrialImage = ViewKit.sprite("play_trial");
        c.slotMachineLineLeftActive = ViewKit.sprite("line_left_on");
        c.slotMachineLineLeftNonActive = ViewKit.sprite("line_left_off");
        c.slotMachineLineRightActive = ViewKit.sprite("line_right_on");
        c.slotMachineLineRightNonActive = ViewKit.sprite("line_right_off");
        c.slotMachineAcitve1000 = ViewKit.sprite("line_silver_on");
        c.slotMachineNonActive1000 = ViewKit.sprite("line_silver_off");
        c.slotMachineAcitve10000 = ViewKit.sprite("line_gold_on");
        c.slotMachineNonActive10000 = ViewKit.sprite("line_gold_off");
        // Background sprite counts differ per tier: six copper, five silver and four gold.
        c.slotMachineBg = ViewKit.sprites("bg_copper_", 6);
        c.slotMachineBg1000 = ViewKit.sprites("bg_silver_", 5);
        c.slotMachineBg10000 = ViewKit.sprites("bg_gold_", 4);
        c.slotMachineFaceSlot = faces("copper");
        c.slotMachineFaceSlot1000 = faces("silver");
        c.slotMachineFaceSlot10000 = faces("gold");
    }

    /// <summary>
    /// Deactivates obj and returns it, for use inline.
    /// </summary>
    static GameObject hidden(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Creates n children named name0 to name(n-1), each built with false, and returns them in
    /// index order.
    /// </summary>
    static GameObject[] hints(string name, Transform parent, int n)
    {
        GameObject[] list = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            list[i] = ViewKit.node(name + i, parent, false);
        }
        return list;
    }

    /// <summary>
    /// Popups are images at anchored position (0, 960), deactivated before they are returned.
    /// </summary>
    static GameObject popup(string name, Transform parent)
    {
        GameObject obj = ViewKit.image(name, parent).gameObject;
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 960);
        return hidden(obj);
    }

    /// <summary>
    /// A history row is an image with the texts Id, Time, Bet, Stake and Win, in that order.
    /// </summary>
    static GameObject row(string name, Transform parent)
    {
        GameObject obj = ViewKit.image(name, parent).gameObject;
        foreach (string column in new[] { "Id", "Time", "Bet", "Stake", "Win" })
        {
            ViewKit.text(column, obj.transform);
        }
        return obj;
    }

    /// <summary>
    /// List templates are hidden Texts that carry a LayoutElement.
    /// </summary>
    static GameObject listElement(string name, Transform parent)
    {
        Text text = ViewKit.text(name, parent);
        text.gameObject.AddComponent<LayoutElement>();
        return hidden(text.gameObject);
    }

    /// <summary>
    /// Seven face sprites named prefix1 to prefix7 at indices 0 to 6; for example, faces("gold")
    /// gives gold1 to gold7.
    /// </summary>
    static Sprite[] faces(string prefix)
    {
        Sprite[] list = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            list[i] = ViewKit.sprite(prefix + (i + 1));
        }
        return list;
    }
}
