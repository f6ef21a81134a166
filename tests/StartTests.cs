/*
 * Covers login, the shared `LoadingControl` panels and the client's global player state. Login
 * tests check both success, with the profile copied into the static `CPlayer` fields, and failure,
 * with the message shown in the loading scene's dialog. Other tests check server balance pushes,
 * the "more" and rules panels and the setting toggles stored in `PlayerPrefs`. The last test
 * checks that `TopManager` keeps a single instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    static void click(string path)
    {
        GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void loginWithTheRightPasswordOpensTheLobby()
    {
        TestWorld.login();
        Assert.Equal("LobbyScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1001, CPlayer.id);
        Assert.Equal("an", CPlayer.nickName);
        Assert.Equal("Nguyễn Văn An", CPlayer.fullName);
        Assert.Equal(500000, CPlayer.chipBalance);
        Assert.Equal(2000, CPlayer.manBalance);
        Assert.Equal("1900 6868", CPlayer.hotline);
    }

    [Fact]
    public void loginWithAWrongPasswordShowsTheServersMessage()
    {
        TestWorld.load("an", "654321");
        // On failure the client stays in the loading scene, shows the server's own message and
        // sets `CPlayer.erroShowing`.
        Assert.True(TestWorld.runUntil(() => LoadingControl.instance != null && LoadingControl.instance.clientDialog.activeSelf));
        Assert.Equal("Tên đăng nhập hoặc mật khẩu không đúng.", LoadingControl.instance.errorText.text);
        Assert.True(CPlayer.erroShowing);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        TestWorld.load("an", "123456");
        // The server preference is pointed at port 1 on localhost right after `load`. The test
        // expects the connection error message, so the address must be read after `load` returns.
        PlayerPrefs.SetString("server", "ws://127.0.0.1:1/");
        Assert.True(TestWorld.runUntil(() => LoadingControl.instance != null && LoadingControl.instance.clientDialog.activeSelf));
        Assert.Equal("Không thể kết nối tới máy chủ.", LoadingControl.instance.errorText.text);
        Assert.True(CPlayer.erroShowing);
    }

    [Fact]
    public void aBalancePushUpdatesThePlayerAndRaisesChanged()
    {
        TestWorld.login();
        List<string> changes = new List<string>();
        // `CPlayer.changed` is static, so the handler is removed at the end to keep it from
        // receiving events in later tests.
        CPlayer.changed += changes.Add;
        Player an = TestWorld.server.findPlayer("an");
        an.chip = 123;
        an.man = 7;
        TestWorld.server.pushBalance(an);
        Assert.True(TestWorld.runUntil(() => CPlayer.chipBalance == 123));
        Assert.Equal(7, CPlayer.manBalance);
        // A single push raises one change per balance, "chip" before "man".
        Assert.Equal(new[] { "chip", "man" }, changes);
        CPlayer.changed -= changes.Add;
    }

    [Fact]
    public void morePanelSwapsWithTheMiniGamePanelAndShowsTheHotline()
    {
        TestWorld.login();
        MorePanel more = LoadingControl.instance.GetComponentInChildren<MorePanel>(true);
        click("LoadingGameObject/MiniGamePanel/BtnMore");
        Assert.False(LoadingControl.instance.miniGamePanel.activeSelf);
        RulePanelControll rules = more.GetComponentInChildren<RulePanelControll>();
        // The first main text is rule text 6 followed by the hotline received at login.
        Assert.Equal(rules.rules[6].text + "Hotline: 1900 6868", rules.mainTxts[0].text);
        Assert.StartsWith("TIẾN LÊN MIỀN NAM", rules.rulesTxt.text);
        click("LoadingGameObject/MorePanel/RulePanel/BtnClose");
        Assert.True(LoadingControl.instance.miniGamePanel.activeSelf);
        Assert.False(more.gameObject.activeSelf);
    }

    [Fact]
    public void rulePanelTogglesSwitchPanelsAndRulesAndCloseResets()
    {
        TestWorld.login();
        MorePanel more = LoadingControl.instance.GetComponentInChildren<MorePanel>(true);
        click("LoadingGameObject/MiniGamePanel/BtnMore");
        RulePanelControll rules = more.GetComponentInChildren<RulePanelControll>();
        rules.botToggle[3].isOn = true;
        Assert.Equal(rules.rules[3].text, rules.rulesTxt.text);
        // The bottom toggles act as one group: turning on toggle 3 turns off toggle 0 and shows
        // rule 3.
        Assert.False(rules.botToggle[0].isOn);
        rules.topToggle[1].isOn = true;
        Assert.True(rules.mainPanel[1].activeSelf);
        Assert.False(rules.mainPanel[0].activeSelf);
        click("LoadingGameObject/MorePanel/BtnClose");
        Assert.False(more.gameObject.activeSelf);
        // Closing the more panel resets the rules panel to main panel 0 and rule 0.
        Assert.True(rules.mainPanel[0].activeSelf);
        Assert.False(rules.mainPanel[1].activeSelf);
        Assert.Equal(rules.rules[0].text, rules.rulesTxt.text);
    }

    [Fact]
    public void sliderTogglesKeepSoundAndInvitationSettings()
    {
        TestWorld.login();
        click("LobbyCanvas/LobbyPanel/BtnSetting");
        Assert.True(LoadingControl.instance.bgSound.isPlaying);
        click("LoadingGameObject/SettingPanel/SliderToggleSound");
        // Each press flips the stored "mute" value between 1 and 0 and stops or restarts the
        // background sound to match.
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
        Assert.False(LoadingControl.instance.bgSound.isPlaying);
        click("LoadingGameObject/SettingPanel/SliderToggleSound");
        Assert.Equal(0, PlayerPrefs.GetInt("mute"));
        Assert.True(LoadingControl.instance.bgSound.isPlaying);
        click("LoadingGameObject/SettingPanel/SliderToggleInvite");
        Assert.Equal(1, PlayerPrefs.GetInt("invite"));
        Assert.True(LoadingControl.instance.bandInvitation);
    }

    [Fact]
    public void aSecondTopManagerDestroysItself()
    {
        TestWorld.login();
        TopManager first = TopManager.instance;
        GameObject second = new GameObject("TopManager2");
        second.AddComponent<TopManager>();
        // One frame lets the new component run its startup, where the duplicate destroys itself.
        // Unity's overloaded `==` makes a destroyed object compare equal to null.
        EngineHost.Frame();
        Assert.True(second == null);
        Assert.True(TopManager.instance == first);
    }
}
