/*
 * Builds the loading scene's object tree in code and hands its parts to a LoadingControl on the
 * root. Each panel is created, stored in a control field, and then given a close button whose
 * lambda reads that field when clicked, so the fields must be set before any click. It also
 * creates placeholder audio clips, reads seven rule texts from disk for the rule panel inside a
 * MorePanel, and gives a TopManager the root. sliderToggle builds the two switches of the settings
 * panel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class LoadingSceneView
{
    public static void build()
    {
        GameObject root = ViewKit.node("LoadingGameObject", null);
        Transform t = root.transform;
        LoadingControl lc = root.AddComponent<LoadingControl>();
        lc.loadingScene = ViewKit.image("LoadingScene", t).gameObject;
        lc.blackkkkkk = ViewKit.node("Blackkkkkk", t, false);
        lc.miniGamePanel = ViewKit.node("MiniGamePanel", t, false);
        lc.iQuayPanel = ViewKit.node("IQuayPanel", t, false);
        // Close buttons of the three game panels call the control's show methods with false rather
        // than hiding the panel directly.
        ViewKit.button("BtnClose", lc.iQuayPanel.transform, () => lc.showIQuay(false));
        lc.dapTrungPanel = ViewKit.node("DapTrungPanel", t, false);
        ViewKit.button("BtnClose", lc.dapTrungPanel.transform, () => lc.showDapTrung(false));
        lc.taiXiuPanel = ViewKit.node("TaiXiuPanel", t, false);
        ViewKit.button("BtnClose", lc.taiXiuPanel.transform, () => lc.showTaiXiu(false));

        lc.clientDialog = ViewKit.node("ClientDialog", t, false);
        lc.cliendDialogAnim = lc.clientDialog.AddComponent<Animator>();
        lc.errorText = ViewKit.text("ErrorText", lc.clientDialog.transform);
        // The client dialog's close button only deactivates the dialog, without going through any
        // control method.
        ViewKit.button("BtnClose", lc.clientDialog.transform, () => lc.clientDialog.SetActive(false));

        // The confirm dialog is stored in the field named blackPanel, and its confirm button gets
        // no listener here.
        lc.blackPanel = ViewKit.node("ConfirmDialog", t, false);
        lc.confirmDialogAnim = lc.blackPanel.AddComponent<Animator>();
        lc.confirmText = ViewKit.text("ConfirmText", lc.blackPanel.transform);
        lc.btnDoConfirm = ViewKit.button("BtnDoConfirm", lc.blackPanel.transform);
        ViewKit.button("BtnClose", lc.blackPanel.transform, lc.closeConfirmDialog);

        lc.reportPanel = ViewKit.node("ReportPanel", t, false);
        // The report panel has a single NickName text; the friend info panel has two texts, in the
        // order NickName, FullName.
        lc.reportPanel_textList = new Text[] { ViewKit.text("NickName", lc.reportPanel.transform) };
        ViewKit.button("BtnClose", lc.reportPanel.transform, () => lc.reportPanel.SetActive(false));
        lc.friendInfoPanel = ViewKit.node("FriendInfoPanel", t, false);
        lc.friendInfoTexts = new Text[] { ViewKit.text("NickName", lc.friendInfoPanel.transform), ViewKit.text("FullName", lc.friendInfoPanel.transform) };
        ViewKit.button("BtnClose", lc.friendInfoPanel.transform, () => lc.friendInfoPanel.SetActive(false));
        lc.rechargePanel = ViewKit.node("RechargePanel", t, false);
        ViewKit.button("BtnClose", lc.rechargePanel.transform, () => lc.showExChangeScene(false));
        lc.refinePanel = ViewKit.node("RefinePanel", t, false);
        ViewKit.button("BtnClose", lc.refinePanel.transform, () => lc._showRefineDialog(false));
        lc.settingPanel = ViewKit.node("SettingPanel", t, false);
        sliderToggle("SliderToggleSound", lc.settingPanel.transform, true);
        sliderToggle("SliderToggleInvite", lc.settingPanel.transform, false);
        ViewKit.button("BtnClose", lc.settingPanel.transform, () => lc.settingPanel.SetActive(false));

        lc.bgSound = root.AddComponent<AudioSource>();
        // Each clip has one sample, one channel and 44100 Hz, so it carries no real sound; bgClips
        // holds two lobby clips.
        lc.bgClips = new AudioClip[] { AudioClip.Create("bg_lobby_1", 1, 1, 44100, false), AudioClip.Create("bg_lobby_2", 1, 1, 44100, false) };
        lc.effectSound = ViewKit.add<AudioSource>("EffectSound", t);
        // Clip indices follow this list: effectClips[0] is slot_turn and effectClips[4] is
        // slot_win.
        string[] effects = { "slot_turn", "slot_stop_a_row", "slot_big_win", "slot_explore", "slot_win" };
        lc.effectClips = new AudioClip[effects.Length];
        for (int i = 0; i < effects.Length; i++)
        {
            lc.effectClips[i] = AudioClip.Create(effects[i], 1, 1, 44100, false);
        }
        lc.coinPanel = ViewKit.node("CoinPanel", t).GetComponent<RectTransform>();
        lc.coinSprite = ViewKit.sprite("coin");

        MorePanel more = ViewKit.add<MorePanel>("MorePanel", t);
        ViewKit.button("BtnMore", lc.miniGamePanel.transform, more.openPanel);
        RulePanelControll rule = ViewKit.add<RulePanelControll>("RulePanel", more.transform);
        Transform rt = rule.transform;
        rule.mainPanel = new GameObject[] { ViewKit.node("RulesPanel", rt), ViewKit.node("SupportPanel", rt, false) };
        rule.rulesTxt = ViewKit.text("RulesText", rule.mainPanel[0].transform);
        rule.mainTxts = new Text[] { ViewKit.text("SupportText", rule.mainPanel[1].transform) };
        rule.rules = new TextAsset[7];
        // Reads rule1.txt to rule7.txt from Assets/Rules under the program directory into rules[0]
        // to rules[6]; a missing file throws and stops the build.
        for (int i = 0; i < 7; i++)
        {
            rule.rules[i] = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Rules", "rule" + (i + 1) + ".txt")));
        }
        rule.topToggle = new Toggle[2];
        ToggleGroup topGroup = rule.gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < 2; i++)
        {
            // The loop variable is copied because otherwise all the lambdas would share one i and
            // each would see its final value, 2.
            int id = i;
            // Only the first of the two grouped top tabs starts on; the six bottom toggles below
            // get no group.
            rule.topToggle[i] = ViewKit.toggle("TopToggle" + i, rt, i == 0, on => rule.changeTopToggle(id));
            rule.topToggle[i].group = topGroup;
        }
        rule.botToggle = new Toggle[6];
        for (int i = 0; i < 6; i++)
        {
            int id = i;
            rule.botToggle[i] = ViewKit.toggle("BotToggle" + i, rule.mainPanel[0].transform, i == 0, on => rule.changeBotToggle(id));
        }
        // Both close buttons call rule.Close first and then more.closePanel, one placed on the
        // rule panel and one on the more panel.
        ViewKit.button("BtnClose", rt, rule.Close).onClick.AddPersistentListener(more.closePanel);
        ViewKit.button("BtnClose", more.transform, rule.Close).onClick.AddPersistentListener(more.closePanel);
        // The more panel is hidden only after its children are built; BtnMore in the mini game
        // panel opens it.
        more.gameObject.SetActive(false);

        ViewKit.add<TopManager>("TopManager", t).topScene = root;
    }

    /// <summary>
    /// Builds one settings switch: a background Image with two sprites named name_bg, a CheckMark
    /// child, and a Button whose click calls switchTog with true for the sound switch and false for
    /// the invite one.
    /// </summary>
    static void sliderToggle(string name, Transform parent, bool isSoundTog)
    {
        SldierToggleControl tog = ViewKit.add<SldierToggleControl>(name, parent);
        tog.bgImage = tog.gameObject.AddComponent<Image>();
        tog.bgSprite = ViewKit.sprites(name + "_bg", 2);
        tog.checkMark = ViewKit.image("CheckMark", tog.transform).GetComponent<RectTransform>();
        tog.mButton = tog.gameObject.AddComponent<Button>();
        tog.mButton.onClick.AddPersistentListener(() => tog.switchTog(isSoundTog));
    }
}
