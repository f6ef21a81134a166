using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static ViewKit;

public static class PlayerSceneView
{
    public static void build()
    {
        Transform root = node("PlayerCanvas", null).transform;
        PlayerSceneControl c = root.gameObject.AddComponent<PlayerSceneControl>();
        button("BtnBack", root, c.back);
        button("BtnSetting", root, c.openSettingPanel);
        Transform tabs = node("Tabs", root).transform;
        c.userInfoToggle = toggle("UserInfoToggle", tabs, true, b => c.showUserInfo());
        c.achiveToggle = toggle("AchiveToggle", tabs, false, b => c.showAchivements());
        c.changePassToggle = toggle("ChangePassToggle", tabs, false, b => c.showChangePass());
        c.replayToggle = toggle("ReplayToggle", tabs, false, b => c.showRePlay());
        ToggleGroup g = tabs.gameObject.AddComponent<ToggleGroup>();
        c.userInfoToggle.group = c.achiveToggle.group = c.changePassToggle.group = c.replayToggle.group = g;

        c.playerScene = node("PlayerScene", root);
        Transform ps = c.playerScene.transform;
        c.avatarImage = image("Avatar", ps);
        c.achivePanel = node("AchivePanel", ps);
        Image row = image("Row", c.achivePanel.transform);
        image("Zone", row.transform);
        foreach (string n in new[] { "Level", "Draw", "Lose", "Score", "Win" })
        {
            text(n, row.transform);
        }
        add<Slider>("Progress", row.transform);
        c.rowElementpanel = row.gameObject;
        c.rowElementpanel.SetActive(false);
        c.achiveContentPanel = node("Content", c.achivePanel.transform);
        c.zoneList = Array.ConvertAll("phom TLMN xocDia maubinh xito blackjack chan poker Slot".Split(' '), n => sprite("zone_" + n));

        c.userInfoPanel = node("UserInfoPanel", ps);
        Transform info = c.userInfoPanel.transform;
        c.userIdText = input("NickName", info);
        c.fullNameInput = input("FullName", info);
        c.fullNameEditIco = image("EditIco", c.fullNameInput.transform);
        c.fullNameEditIco.gameObject.SetActive(false);
        c.statusText = input("Status", info);
        c.statusEditIco = image("EditIco", c.statusText.transform);
        c.statusEditIco.gameObject.SetActive(false);
        c.chipBalText = input("ChipBal", info);
        c.manBalText = input("ManBal", info);
        c.dropDown = dropdown("Sex", info);
        c.dropDown.AddOptions(new List<string> { "Nam", "Nữ" });
        c.dateOfBirthText = input("DateOfBirth", info);
        c.dateTineBtn = button("BtnDate", info, () => c.openDatePicker(true));
        c.dateTineBtn.interactable = false;
        c.userTypeText = input("Vip", info);
        c.userPhoneText = input("Phone", info);
        c.passInput = input("Pass", info);
        c.passInput.gameObject.SetActive(false);
        c.btnFixText = button("BtnFix", info, c.editInfo, "SỬA").GetComponentInChildren<Text>();
        c.btnAuthen = button("BtnAuthen", info, c.doAuthen).gameObject;
        c.btnAuthen.SetActive(false);

        c.changePassPanel = node("ChangePassPanel", ps, false);
        Transform cp = c.changePassPanel.transform;
        c.oldPassIF = input("OldPass", cp);
        c.newPassIF = input("NewPass", cp);
        c.reNewPassIF = input("ReNewPass", cp);
        button("BtnChange", cp, null, "ĐỔI MẬT KHẨU");
        button("BtnReset", cp, null, "NHẬP LẠI");
        c.replayPanel = node("ReplayPanel", ps, false);

        c.datePicker = node("DatePicker", root, false);
        Transform dp = c.datePicker.transform;
        c.datePickerIpf = new[] { input("Day", dp), input("Month", dp), input("Year", dp) };
        button("BtnOk", dp, () => c.openDatePicker(false));
    }
}
