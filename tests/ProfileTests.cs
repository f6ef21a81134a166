/*
 * Drives the player-profile scene through its real UI against the in-process test server and
 * checks both what the screen shows and what the server stored. Each test starts with `open`,
 * which logs in, opens the profile from the lobby and waits for the asynchronous profile reply to
 * fill the screen. The helpers read the shared error dialog on `LoadingControl`, hide it between
 * steps and press buttons by scene path. Server-side effects are checked through `player`, which
 * looks the account up on `TestWorld.server`.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
    /// <summary>
    /// Logs in, opens the profile from the lobby, then waits until both the id and the account-type
    /// texts are non-empty. Both texts are filled from the server's reply, so returning earlier
    /// would hand tests a half-filled screen.
    /// </summary>
    static PlayerSceneControl open(string user = "an", string pass = "123456")
    {
        TestWorld.login(user, pass);
        TestWorld.find<LobbyControll>().openPlayerInfo();
        Assert.True(TestWorld.runUntil(() => TestWorld.find<PlayerSceneControl>() != null && TestWorld.find<PlayerSceneControl>().userIdText.text != "" && TestWorld.find<PlayerSceneControl>().userTypeText.text != ""));
        return TestWorld.find<PlayerSceneControl>();
    }

    /// <summary>
    /// Returns the dialog's message only while the dialog is visible and "" otherwise. This lets a
    /// test check that no dialog appeared, not just that the last message was cleared.
    /// </summary>
    static string dialog()
    {
        return LoadingControl.instance.clientDialog.activeSelf ? LoadingControl.instance.errorText.text : "";
    }

    /// <summary>
    /// Hides the dialog without resetting its text, so the next `dialog()` call reports only a
    /// message raised after this point.
    /// </summary>
    static void hideDialog()
    {
        LoadingControl.instance.clientDialog.SetActive(false);
    }

    static Player player(string nick)
    {
        return TestWorld.server.findPlayer(nick);
    }

    /// <summary>
    /// Asserts the button is interactable before invoking it, because `onClick.Invoke` fires even
    /// on a disabled button. Without the check a test could pass by clicking something the user
    /// cannot press.
    /// </summary>
    static void click(string path)
    {
        Button button = GameObject.Find("PlayerCanvas/" + path).GetComponent<Button>();
        Assert.True(button.interactable, path + " is disabled");
        button.onClick.Invoke();
    }

    /// <summary>
    /// Path of the single button that switches the info panel between edit mode and save.
    /// </summary>
    const string fix = "PlayerScene/UserInfoPanel/BtnFix";

    [Fact]
    public void profileShows()
    {
        PlayerSceneControl c = open();
        Assert.Equal("an", c.userIdText.text);
        Assert.Equal("Nguyễn Văn An", c.fullNameInput.text);
        Assert.Equal("Chơi vui là chính", c.statusText.text);
        Assert.Equal("500,000", c.chipBalText.text);
        Assert.Equal("2000", c.manBalText.text);
        Assert.Equal("12/05/1995", c.dateOfBirthText.text);
        Assert.Equal("Chưa kích hoạt VIP", c.userTypeText.text);
        Assert.False(c.userPhoneText.gameObject.activeSelf);
        Assert.True(c.btnAuthen.activeSelf);
        Assert.Equal(0, c.dropDown.value);
        Assert.True(c.userIdText.readOnly);
        // Each child of the achievement content panel is one game row; the default account has
        // exactly two.
        Transform rows = c.achiveContentPanel.transform;
        Assert.Equal(2, rows.childCount);
        Text[] t = rows.GetChild(0).GetComponentsInChildren<Text>();
        Assert.Equal(new[] { "LV 3", "2", "7", "2500", "12" }, Array.ConvertAll(t, x => x.text));
        // The progress slider is expected to hold 2500 / 3000 ≈ 0.833, compared to 3 decimal
        // places so float rounding does not fail the test.
        Assert.Equal(2500f / 3000f, rows.GetChild(0).GetComponentInChildren<Slider>().value, 3);
        // `GetComponentsInChildren` returns the components in depth-first order, so index 1 skips
        // the first Image and reads the row's game icon sprite.
        Assert.Equal("zone_phom", rows.GetChild(0).GetComponentsInChildren<Image>()[1].sprite.name);
        Assert.Equal("zone_xocDia", rows.GetChild(1).GetComponentsInChildren<Image>()[1].sprite.name);
        Assert.Equal("LV 1", rows.GetChild(1).GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void profileOfPlayerWithPhone()
    {
        PlayerSceneControl c = open("binh", "654321");
        Assert.Equal("VIP 1 320/500", c.userTypeText.text);
        Assert.True(c.userPhoneText.gameObject.activeSelf);
        Assert.Equal("0912345678", c.userPhoneText.text);
        Assert.False(c.btnAuthen.activeSelf);
        Assert.Equal(1, c.dropDown.value);
        Assert.Equal("zone_TLMN", c.achiveContentPanel.transform.GetChild(0).GetComponentsInChildren<Image>()[1].sprite.name);
    }

    [Fact]
    public void editAndSave()
    {
        PlayerSceneControl c = open();
        // The first click enters edit mode. The label switches to the save text, the password
        // field appears and the name field becomes editable.
        click(fix);
        Assert.Equal("LƯU", c.btnFixText.text);
        Assert.True(c.passInput.gameObject.activeSelf);
        Assert.False(c.fullNameInput.readOnly);
        // Saving with an empty password is refused on the client with a prompt, before anything is
        // sent.
        click(fix);
        Assert.Equal("Vui lòng nhập mật khẩu.", dialog());
        hideDialog();
        c.fullNameInput.text = "An Mới";
        c.statusText.text = "Đi làm rồi";
        // The test expects dropdown index 1 to reach the server as sex 0 (checked at the end).
        c.dropDown.value = 1;
        c.dateOfBirthText.text = "3/4/1999";
        c.passInput.text = "123456";
        click(fix);
        Assert.Equal("SỬA", c.btnFixText.text);
        // The save reply arrives asynchronously, so the test waits for the success message and the
        // refreshed name together.
        Assert.True(TestWorld.runUntil(() => dialog() == "Cập nhật thông tin thành công." && c.fullNameInput.text == "An Mới"));
        Assert.Equal("Đi làm rồi", c.statusText.text);
        Assert.Equal("3/4/1999", c.dateOfBirthText.text);
        Assert.Equal(1, c.dropDown.value);
        // The achievement rows must still number two after the refresh; a reload must not append
        // duplicates.
        Assert.Equal(2, c.achiveContentPanel.transform.childCount);
        Player p = player("an");
        // All four fields are joined into one string so a single assertion shows every stored
        // value at once.
        Assert.Equal("An Mới|0|3/4/1999|Đi làm rồi", p.fullName + "|" + p.sex + "|" + p.birthDate + "|" + p.status);
    }

    [Fact]
    public void saveWithWrongPasswordFails()
    {
        PlayerSceneControl c = open();
        click(fix);
        c.fullNameInput.text = "Kẻ Lạ";
        c.passInput.text = "000000";
        click(fix);
        Assert.True(TestWorld.runUntil(() => dialog() == "Mật khẩu không đúng."));
        // The loading overlay must be gone after a failed save, or the screen would stay blocked.
        Assert.False(LoadingControl.instance.loadingScene.activeSelf);
        // Neither the screen nor the server may keep the rejected edit.
        Assert.Equal("12/05/1995", c.dateOfBirthText.text);
        Assert.Equal("Nguyễn Văn An", player("an").fullName);
    }

    [Fact]
    public void datePicker()
    {
        PlayerSceneControl c = open();
        click(fix);
        // The date button is pressed while in edit mode.
        click("PlayerScene/UserInfoPanel/BtnDate");
        Assert.True(c.datePicker.activeSelf);
        // Each case is day, month, year and expected message. Empty input gets the fill-in prompt.
        // Day 32, month 13, years 1979 and 2011, 31 April, 29 February 1999 and 30 February 2000
        // get the format error.
        string[][] bad = { new[] { "", "1", "1990", "Vui lòng nhập đầy đủ thông tin" }, new[] { "32", "1", "1990", "Sai định dạng" },
            new[] { "1", "13", "1990", "Sai định dạng" }, new[] { "1", "1", "1979", "Sai định dạng" }, new[] { "1", "1", "2011", "Sai định dạng" },
            new[] { "31", "4", "1990", "Sai định dạng" }, new[] { "29", "2", "1999", "Sai định dạng" }, new[] { "30", "2", "2000", "Sai định dạng" } };
        foreach (string[] d in bad)
        {
            hideDialog();
            for (int i = 0; i < 3; i++) c.datePickerIpf[i].text = d[i];
            click("DatePicker/BtnOk");
            Assert.Equal(d[3], dialog());
            // After a rejected date the picker stays open so the user can correct it.
            Assert.True(c.datePicker.activeSelf);
        }
        hideDialog();
        // 29 February 2000 is accepted because 2000 is a leap year (divisible by 400), unlike 1999
        // above.
        c.datePickerIpf[0].text = "29";
        c.datePickerIpf[1].text = "2";
        c.datePickerIpf[2].text = "2000";
        click("DatePicker/BtnOk");
        Assert.Equal("", dialog());
        // The picked date is written without zero padding ("29/2/2000"), while the loaded birth
        // date shows "12/05/1995".
        Assert.Equal("29/2/2000", c.dateOfBirthText.text);
        Assert.False(c.datePicker.activeSelf);
    }

    /// <summary>
    /// Switching the tab toggle on shows the change-password panel. The buttons are returned in
    /// hierarchy order, and the tests use [0] as submit and [1] as clear.
    /// </summary>
    static Button[] changePassButtons(PlayerSceneControl c)
    {
        c.changePassToggle.isOn = true;
        Assert.True(c.changePassPanel.activeSelf);
        return c.changePassPanel.GetComponentsInChildren<Button>();
    }

    static void fill(PlayerSceneControl c, string o, string n, string r)
    {
        c.oldPassIF.text = o;
        c.newPassIF.text = n;
        c.reNewPassIF.text = r;
    }

    [Fact]
    public void changePassword()
    {
        PlayerSceneControl c = open();
        // With the remember flag set, a successful change must also overwrite the password stored
        // under the "pass" preference.
        PlayerPrefs.SetString("rememberPass", "true");
        Button[] b = changePassButtons(c);
        fill(c, "123456", "abc123", "abc123");
        b[0].onClick.Invoke();
        Assert.True(TestWorld.runUntil(() => dialog() == "Đổi mật khẩu thành công."));
        Assert.Equal("abc123", player("an").pass);
        Assert.Equal("abc123", PlayerPrefs.GetString("pass"));
        // After success all three fields are emptied; concatenating them checks all three in one
        // assertion.
        Assert.Equal("", c.oldPassIF.text + c.newPassIF.text + c.reNewPassIF.text);
        hideDialog();
        // Sends a raw LOGIN with the old password over the live socket. The login is expected to
        // fail, which proves the server really replaced the password.
        OutBounMessage login = new OutBounMessage("LOGIN");
        login.addHead();
        login.writeAcii("an");
        login.writeString("123456");
        App.ws.send(login, r => { });
        Assert.True(TestWorld.runUntil(() => dialog() == "Tên đăng nhập hoặc mật khẩu không đúng."));
    }

    [Fact]
    public void changePasswordChecks()
    {
        PlayerSceneControl c = open();
        Button[] b = changePassButtons(c);
        fill(c, "1", "2", "3");
        // The clear button empties all three fields.
        b[1].onClick.Invoke();
        Assert.Equal("", c.oldPassIF.text + c.newPassIF.text + c.reNewPassIF.text);
        string az = " chỉ gồm các ký tự a-z, các số 0-9 và không được chứa ký tự đặc biệt";
        // Each row is old, new and confirmation input plus the expected message, listed in the
        // order the checks run. The order is missing old, short old, missing new, short new, bad
        // characters, missing confirmation, short confirmation, bad confirmation characters, then
        // mismatch.
        string[][] cases = { new[] { "", "", "", "Bạn chưa điền mật khẩu." }, new[] { "12345", "", "", "Mật khẩu phải có độ dài từ 6 ký tự." },
            new[] { "123456", "", "", "Bạn chưa điền mật khẩu mới." }, new[] { "123456", "abc12", "", "Mật khẩu mới phải có độ dài từ 6 ký tự." },
            new[] { "123456", "abc#123", "", "Mật khẩu mới" + az }, new[] { "123456", "abc123", "", "Bạn chưa xác nhận mật khẩu mới." },
            new[] { "123456", "abc123", "abc", "Mật khẩu xác nhận phải có độ dài từ 6 ký tự." }, new[] { "123456", "abc123", "abc_123", "Mật khẩu xác nhận" + az },
            new[] { "123456", "abc123", "abc124", "Mật khẩu mới không trung khớp." } };
        foreach (string[] d in cases)
        {
            hideDialog();
            fill(c, d[0], d[1], d[2]);
            b[0].onClick.Invoke();
            // These messages are checked right after the click without waiting, so every one of
            // them must be raised on the client.
            Assert.Equal(d[3], dialog());
        }
        hideDialog();
        fill(c, "999999", "abc123", "abc123");
        b[0].onClick.Invoke();
        // A wrong old password passes every client check and is rejected by the server, so this
        // case waits for the reply.
        Assert.True(TestWorld.runUntil(() => dialog() == "Mật khẩu cũ không đúng."));
        Assert.Equal("123456", player("an").pass);
    }

    [Fact]
    public void tabs()
    {
        PlayerSceneControl c = open();
        GameObject[] panels = { c.userInfoPanel, c.achivePanel, c.changePassPanel, c.replayPanel };
        // Asserts that the first active panel is the one at index `i` in `panels`.
        Action<int> shown = i => Assert.Equal(i, Array.FindIndex(panels, p => p.activeSelf));
        c.achiveToggle.isOn = true;
        shown(1);
        c.changePassToggle.isOn = true;
        shown(2);
        c.replayToggle.isOn = true;
        shown(3);
        c.userInfoToggle.isOn = true;
        shown(0);
        // The test expects `showChangePass` to leave the info panel showing, while
        // `showAchivements` below switches to the achievements panel.
        c.showChangePass();
        shown(0);
        c.showAchivements();
        shown(1);
    }

    [Fact]
    public void backToLobby()
    {
        open();
        click("BtnBack");
        Assert.True(TestWorld.runUntil(() => TestWorld.find<LobbyControll>() != null));
        Assert.Equal("LobbyScene", SceneManager.GetActiveScene().name);
        // The lobby records the scene it was entered from.
        Assert.Equal("PlayerScene", CPlayer.preScene);
    }

    [Fact]
    public void doAuthen()
    {
        open();
        click("PlayerScene/UserInfoPanel/BtnAuthen");
        Assert.True(LoadingControl.instance.blackPanel.activeSelf);
        Assert.StartsWith("- Xác thực số điện thoại", LoadingControl.instance.confirmText.text);
        // `TestWorld.printed` runs the confirm button's handler and collects the logged lines that
        // contain "OpenURL: ". The expected link carries uid 1001, the default account's id.
        Assert.Contains("OpenURL: https://id.bribetra.vn/phone/active?uid=1001", TestWorld.printed(LoadingControl.instance.btnDoConfirm.onClick.Invoke, o => o.Contains("OpenURL: ")));
        Assert.False(LoadingControl.instance.blackPanel.activeSelf);
    }

    [Fact]
    public void openSettingPanel()
    {
        open();
        click("BtnSetting");
        Assert.True(LoadingControl.instance.settingPanel.activeSelf);
    }
}
