using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the player info canvas and fills a PlayerSceneControl on the root. Four tab toggles in
/// one ToggleGroup call the control's show methods. Under PlayerScene it builds an achievement row
/// template, the user info form, the change password form and a replay panel, plus a date picker
/// under the root. The edit icons, the password field, the authen button and the row template start
/// hidden, and the date button starts disabled.
/// </summary>
public static class PlayerSceneView
{
    public static void build()
    {
        Transform root = ViewKit.node("PlayerCanvas", null).transform;
        PlayerSceneControl c = root.gameObject.AddComponent<PlayerSceneControl>();
        ViewKit.button("BtnBack", root, c.back);
        ViewKit.button("BtnSetting", root, c.openSettingPanel);
        Transform tabs = ViewKit.node("Tabs", root).transform;
        // Only the user info tab starts on, and each lambda ignores the toggle value.
        c.userInfoToggle = ViewKit.toggle("UserInfoToggle", tabs, true, b => c.showUserInfo());
        c.achiveToggle = ViewKit.toggle("AchiveToggle", tabs, false, b => c.showAchivements());
        c.changePassToggle = ViewKit.toggle("ChangePassToggle", tabs, false, b => c.showChangePass());
        c.replayToggle = ViewKit.toggle("ReplayToggle", tabs, false, b => c.showRePlay());
        ToggleGroup g = tabs.gameObject.AddComponent<ToggleGroup>();
        // All four tabs share one group, which is created after them.
        c.userInfoToggle.group = c.achiveToggle.group = c.changePassToggle.group = c.replayToggle.group = g;

        c.playerScene = ViewKit.node("PlayerScene", root);
        Transform ps = c.playerScene.transform;
        c.avatarImage = ViewKit.image("Avatar", ps);
        c.achivePanel = ViewKit.node("AchivePanel", ps);
        Image row = ViewKit.image("Row", c.achivePanel.transform);
        ViewKit.image("Zone", row.transform);
        foreach (string n in new[] { "Level", "Draw", "Lose", "Score", "Win" })
        {
            ViewKit.text(n, row.transform);
        }
        ViewKit.add<Slider>("Progress", row.transform);
        // The row, with a zone image, five texts and a Progress slider, becomes the template; it
        // is hidden and kept out of Content.
        c.rowElementpanel = row.gameObject;
        c.rowElementpanel.SetActive(false);
        c.achiveContentPanel = ViewKit.node("Content", c.achivePanel.transform);
        // Nine zone sprites in this order, from zone_phom to zone_Slot; zoneList[1] is zone_TLMN.
        c.zoneList = Array.ConvertAll("phom TLMN xocDia maubinh xito blackjack chan poker Slot".Split(' '), n => ViewKit.sprite("zone_" + n));

        c.userInfoPanel = ViewKit.node("UserInfoPanel", ps);
        Transform info = c.userInfoPanel.transform;
        c.userIdText = ViewKit.input("NickName", info);
        c.fullNameInput = ViewKit.input("FullName", info);
        c.fullNameEditIco = ViewKit.image("EditIco", c.fullNameInput.transform);
        c.fullNameEditIco.gameObject.SetActive(false);
        c.statusText = ViewKit.input("Status", info);
        c.statusEditIco = ViewKit.image("EditIco", c.statusText.transform);
        c.statusEditIco.gameObject.SetActive(false);
        c.chipBalText = ViewKit.input("ChipBal", info);
        c.manBalText = ViewKit.input("ManBal", info);
        c.dropDown = ViewKit.dropdown("Sex", info);
        // Sex option 0 is Nam and option 1 is Nữ.
        c.dropDown.AddOptions(new List<string> { "Nam", "Nữ" });
        c.dateOfBirthText = ViewKit.input("DateOfBirth", info);
        c.dateTineBtn = ViewKit.button("BtnDate", info, () => c.openDatePicker(true));
        // The date button starts non-interactable, so a click on BtnDate from standard input only
        // prints that it is disabled.
        c.dateTineBtn.interactable = false;
        c.userTypeText = ViewKit.input("Vip", info);
        c.userPhoneText = ViewKit.input("Phone", info);
        c.passInput = ViewKit.input("Pass", info);
        c.passInput.gameObject.SetActive(false);
        // btnFixText is the label Text of the fix button, which starts as SỬA.
        c.btnFixText = ViewKit.button("BtnFix", info, c.editInfo, "SỬA").GetComponentInChildren<Text>();
        c.btnAuthen = ViewKit.button("BtnAuthen", info, c.doAuthen).gameObject;
        c.btnAuthen.SetActive(false);

        c.changePassPanel = ViewKit.node("ChangePassPanel", ps, false);
        Transform cp = c.changePassPanel.transform;
        c.oldPassIF = ViewKit.input("OldPass", cp);
        c.newPassIF = ViewKit.input("NewPass", cp);
        c.reNewPassIF = ViewKit.input("ReNewPass", cp);
        // The change and reset buttons carry labels but no actions.
        ViewKit.button("BtnChange", cp, null, "ĐỔI MẬT KHẨU");
        ViewKit.button("BtnReset", cp, null, "NHẬP LẠI");
        c.replayPanel = ViewKit.node("ReplayPanel", ps, false);

        c.datePicker = ViewKit.node("DatePicker", root, false);
        Transform dp = c.datePicker.transform;
        // datePickerIpf is ordered day, month, year.
        c.datePickerIpf = new[] { ViewKit.input("Day", dp), ViewKit.input("Month", dp), ViewKit.input("Year", dp) };
        ViewKit.button("BtnOk", dp, () => c.openDatePicker(false));
    }
}
