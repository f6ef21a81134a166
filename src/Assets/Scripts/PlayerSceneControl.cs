/*
 * Runs the player profile scene. It fetches the profile and VIP level from the server, fills the
 * info, achievement and password panels, and lets the user edit the profile, change the password,
 * pick a birth date, start phone verification or go back to the lobby. Each server call builds an
 * OutBounMessage, writes fields in a fixed order and handles the reply in a callback passed to
 * App.ws.send. Reply fields are read in the same order the server writes them. A static instance
 * points to the single live copy. Toggles switch the visible panel by activating one and hiding
 * the other three.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

public class PlayerSceneControl : MonoBehaviour
{
    [Header("Panel"), SerializeField]
    public GameObject achivePanel, userInfoPanel;

    [Header("Anim"), SerializeField]
    public Animator slideSceneAnim;
	/// <summary>
	/// Set by getInstance in Awake, so other scripts can reach this object once the scene has
	/// loaded.
	/// </summary>
	public static PlayerSceneControl instance;

	public GameObject playerScene, datePicker;
	public InputField[] datePickerIpf;

	[Header("====USER INFO==="), SerializeField]
	public InputField nickNameText, statusText, manBalText, chipBalText, dateOfBirthText, userIdText, userTypeText, userPhoneText, passInput, fullNameInput;
	public Image avatarImage, statusEditIco, fullNameEditIco;
	public Text btnFixText;
	public Dropdown dropDown;
	public Toggle userInfoToggle;
	public GameObject btnAuthen;
	public Button dateTineBtn;

	[Header("====ACHIVEMENTS==="), SerializeField]
	private InBoundMessage mRes;
    public Toggle achiveToggle;
    public GameObject rowElementpanel, achiveContentPanel;
    public Sprite[] zoneList;

    [Header("===CHANGE PASS==="), SerializeField]
    public GameObject changePassPanel;
    public InputField oldPassIF, newPassIF, reNewPassIF;
    public Toggle changePassToggle;

    [Header("PREPLAY")]
    public GameObject replayPanel;
    public Toggle replayToggle;

    /// <summary>
    /// Holds the birth date from the last profile reply, so editInfo can put it back in the field
    /// after sending the edited value.
    /// </summary>
    private string preDateOfBirth;
    /// <summary>
    /// Cleared after the first profile reply, so later profile refreshes don't add a second set of
    /// achievement rows.
    /// </summary>
    private bool firstShowAchive = true;
	void Awake () {
		getInstance ();
	}

	/// <summary>
	/// If an instance already exists, this new copy destroys its own game object and the first one
	/// stays registered.
	/// </summary>
	private void getInstance(){
		if (instance != null) {
			Destroy (this.gameObject);
		} else {
			instance = this;
		}
	}
	/// <summary>
	/// For "fb" logins the edit button's parent and the change-password toggle are hidden, so only
	/// other login types can edit the profile or password.
	/// </summary>
	void Start () {
        if (CPlayer.logType == "fb")
        {
            btnFixText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            btnFixText.transform.parent.gameObject.SetActive(true);
        }
        StartCoroutine(LoadingControl.instance._start());
        // Every input field starts locked, and editInfo unlocks only the ones meant to be edited.
        foreach (var item in playerScene.GetComponentsInChildren<InputField>())
        {
            item.readOnly = true;
            item.interactable = false;
        }
        dropDown.enabled = false;
        // Both requests run at the same time, and both reply callbacks set whether userPhoneText
        // is shown, so the final state depends on which reply is handled last.
        getVip ();
		getInfo (false);
        if (CPlayer.logType == "fb")
        {
            changePassToggle.gameObject.SetActive(false);
        }

        // The verify button is shown when no phone number is stored. It is hidden again if
        // payments are hidden, if the phone needs reloading, or later by getInfo when the profile
        // has a phone longer than 6 characters.
        if (CPlayer.phoneNumber.Equals(string.Empty))
        {
            btnAuthen.gameObject.SetActive(true);
        } 
        if(CPlayer.hidePayment || CPlayer.needRetryToLoadPhone)
        {
            btnAuthen.gameObject.SetActive(false);
        }


	}

	/// <summary>
	/// needDelay is true only when called after a successful profile update. In that case it also
	/// shows the success dialog, right after the request is sent and before the reply arrives.
	/// </summary>
	private void getInfo(bool needDelay){
		OutBounMessage req = new OutBounMessage ("PLAYER_PROFILE");
		req.addHead ();
		req.writeLong (CPlayer.id);
		req.writeByte (15);//get all avail fields
		req.writeAcii ("");
        // Every read must stay in the server's field order, because each read moves the reply's
        // cursor forward. Skipping or reordering a read shifts all the fields after it.
        App.ws.send(req.getReq (), (InBoundMessage res) => {
			string player_nickName = res.readAscii ();
			string player_fullName = res.readString (false);
			string avatar = res.readAscii ();
			bool player_sex = (res.readByte () == 1);
			string birth_date = res.readAscii ();
			preDateOfBirth = birth_date;
			string player_status = res.readString (false);
			long player_chip = res.readLong ();
			long player_mon = res.readLong ();
			string player_phone = res.readAscii ();
			string player_email = res.readAscii ();
			string player_address = res.readAscii ();
			string register_now = res.readAscii ();
			bool totalType = (res.readByte () == 1);
			string gift = res.readAscii ();
			string title_list = res.readString (false);
			string account_number = res.readAscii ();
			string info = res.readString (false);
			long player_svbalance = res.readLong ();
			// Each of these counted lists starts with a one-byte count. Entries are read only to
			// move past them, so the achievement list and the flag after them line up.
			for (int i = res.readByte (); i > 0; i--) {
				string text = res.readAscii ();
				string content = res.readAscii ();
			}
			for (int i = res.readByte (); i > 0; i--) {
				string GAME_ID_c = res.readAscii ();
				string GAME_NAME_c = res.readString (false);
				string NAME_MONEY_c = res.readString (false);
				string EVENT_TYPE_c = res.readAscii ();
				string PRIZE_c = res.readString (false);
				string ID_EVENT_c = res.readAscii ();
			}
			for (int i = res.readByte (); i > 0; i--) {
				string game_id = res.readAscii ();
				string name = res.readString (false);
				string name2 = res.readString (false);
				int win = res.readInt ();
				int lose = res.readInt ();
				int draw = res.readInt ();
				int level = res.readShort ();
				long score = res.readLong ();
				long minScore = res.readLong ();
				long maxScore = res.readLong ();
                // Progress is score divided by maxScore as a float. For example, score 50 and
                // maxScore 200 give 0.25 on the row's slider.
                if (firstShowAchive) createRowElement(game_id, win, lose, draw, score, level, ((float)score / (float)maxScore));
			}
			firstShowAchive = false;
			bool unlimited = (res.readByte () == 1);
			// Falls back to the nickname when no full name is set, and the shown name is also
			// stored in CPlayer.fullName.
			fullNameInput.text = (player_fullName.Length == 0)?player_nickName: player_fullName;
            CPlayer.fullName = fullNameInput.text;
            // An empty status gets a random entry from CPlayer.defaultStatus. Otherwise the status
            // is formatted to 40 characters by App.formatNickName.
            statusText.text = (player_status.Length == 0) ? CPlayer.defaultStatus[UnityEngine.Random.Range(0, CPlayer.defaultStatus.Length)] : App.formatNickName(player_status, 40);
			manBalText.text = player_mon + "";
            chipBalText.text = App.formatMoney(player_chip.ToString());
			userIdText.text = player_nickName;
            dateOfBirthText.text = birth_date;

            // The phone number is shown only for "0" or "reg" logins with more than 4 characters.
            // Otherwise the field is hidden.
            if ((CPlayer.logType == "0" || CPlayer.logType == "reg") && player_phone.Length > 4)
            {
                App.trace(player_phone, "");
                userPhoneText.text = player_phone;
            }
            else
            {
                userPhoneText.gameObject.SetActive(false);
            }

            if (player_phone.Length > 6)
            {
                btnAuthen.SetActive(false);
            }
            StartCoroutine(App.loadImg(this.avatarImage, App.getAvatarLink2(avatar + "", (int)CPlayer.id), false, false));
			// Sex byte 1 maps to dropdown index 0, and editInfo uses the same mapping when
			// sending.
			dropDown.value = (player_sex)? 0: 1;
		},true,1);

		if (needDelay) {
			LoadingControl.instance.errorText.text = "Cập nhật thông tin thành công.";
			LoadingControl.instance.clientDialog.SetActive (true);
			LoadingControl.instance.cliendDialogAnim.Play ("DialogAnim");
			LoadingControl.instance.loadingScene.SetActive (false);
		}
	}

	/// <summary>
	/// The button label works as the mode flag. In view mode the click unlocks the editable fields
	/// and changes the label. In edit mode it requires a password, sends UPDATE_PROFILE and locks
	/// everything again.
	/// </summary>
	public void editInfo(){
		if (btnFixText.text == "SỬA")
        {

            dateTineBtn.interactable = true;
			passInput.gameObject.SetActive (true);
			dateOfBirthText.readOnly = false;
            dateOfBirthText.interactable = true;
			statusText.readOnly = false;
            statusText.interactable = true;
			fullNameInput.readOnly = false;
            fullNameInput.interactable = true;
			dropDown.enabled = true;
			btnFixText.text = "LƯU";
						statusEditIco.gameObject.SetActive (true);
						fullNameEditIco.gameObject.SetActive (true);
		} else {
			// Stops before any request is sent when the password is empty, leaving the form in
			// edit mode.
			if (passInput.text.Length == 0) {
				LoadingControl.instance.errorText.text = "Vui lòng nhập mật khẩu.";
				LoadingControl.instance.clientDialog.SetActive (true);
				LoadingControl.instance.cliendDialogAnim.Play ("DialogAnim");
				LoadingControl.instance.loadingScene.SetActive (false);
				return;
			}
			LoadingControl.instance.loadingScene.SetActive (true);
			passInput.gameObject.SetActive (false);

			OutBounMessage req = new OutBounMessage ("UPDATE_PROFILE");
			req.addHead ();
			req.writeString (fullNameInput.text);
			// Dropdown index 0 is sent as 1, which matches how getInfo reads the sex byte.
			req.writeByte ((dropDown.value == 0) ? 1 : 0);
			req.writeAcii (dateOfBirthText.text);
			// The edited date has already been written into the request. The field goes back to
			// the last known date until the refreshed profile arrives.
			dateOfBirthText.text = preDateOfBirth;
			req.writeString (statusText.text);
			req.writeString (passInput.text);
			req.writeString ("");
			req.writeString (userPhoneText.text);
			req.writeString ("");
            // On reply the fields are cleared and getInfo(true) fetches the saved values, which
            // refills them and shows the success dialog.
            App.ws.send(req.getReq (), (InBoundMessage res) => {
				dateOfBirthText.text = "";
				statusText.text = "";
				fullNameInput.text = "";
				getInfo (true);
			},true,1);

			// This runs as soon as the request is sent, not after the reply, so the form locks and
			// the label returns to view mode right away.
			foreach (var item in playerScene.GetComponentsInChildren<InputField>()) {
				item.readOnly = true;
			}
			statusEditIco.gameObject.SetActive (false);
			fullNameEditIco.gameObject.SetActive (false);
			dropDown.enabled = false;
			passInput.text = "";
            dateTineBtn.interactable = false;
            btnFixText.text = "SỬA";
		}
	}

	public void back(){
        base.StartCoroutine(openLobby());
	}

    #region TRANJITION   
    /// <summary>
    /// The previous scene name is set before loading, so the lobby can tell where the player came
    /// from. The mini game panel is shown 0.5 s after the load is requested.
    /// </summary>
    IEnumerator openLobby()
    {
        LoadingControl.instance.blackkkkkk.SetActive(true);
        CPlayer.preScene = "PlayerScene";
        SceneManager.LoadScene("LobbyScene");
        yield return new WaitForSeconds(0.5f);
        LoadingControl.instance.miniGamePanel.SetActive(true);

    }
    #endregion

    /// <summary>
    /// Acts only when the toggle turns on, because toggle callbacks also fire when it turns off.
    /// </summary>
    public void showUserInfo()
    {
        if (userInfoToggle.isOn)
        {
            userInfoPanel.SetActive(true);
            changePassPanel.SetActive(false);
            replayPanel.SetActive(false);
            achivePanel.SetActive(false);
        }
    }

    public void showAchivements()
    {
        userInfoPanel.SetActive(false);
        changePassPanel.SetActive(false);
        replayPanel.SetActive(false);
        achivePanel.SetActive(true);
    }

    /// <summary>
    /// Spawns a row from the pool and fills its Text children by position: 0 is the level, 1 draws,
    /// 2 losses, 3 score and 4 wins. The slider shows progress, and the second Image gets the
    /// game's zone sprite. This mapping depends on the child order in the rowElementpanel prefab.
    /// </summary>
    private void createRowElement(string gameId, int win, int lose, int draw, long score, int level, float mProgress)
    {
        GameObject a = ObjectPool.Spawn(rowElementpanel, Vector3.zero, Quaternion.identity);
        Text[] temps = a.GetComponentsInChildren<Text>();
        temps[0].text = "LV " + level;
        temps[1].text = draw + "";
        temps[2].text = lose + "";
        temps[3].text = score + "";
        temps[4].text = win + "";
        a.transform.SetParent(achiveContentPanel.transform);
        a.transform.localPosition = Vector3.zero;
        a.transform.localScale = Vector3.one;
        Slider a1 = a.GetComponentInChildren<Slider>();
        a1.value = mProgress;
        a1.interactable = false;
        a.GetComponentsInChildren<Image>()[1].sprite = zoneList[getZoneIdByName(gameId)];

    }

    /// <summary>
    /// Matches sprite names without regard to case and returns the first match. If no sprite
    /// matches, index 0 is used.
    /// </summary>
    private int getZoneIdByName(string gameId)
    {
        string zoneImgName = getZoneImageName(gameId);
        for (int i = 0; i < zoneList.Length; i++)
        {
            App.trace("- " + zoneList[i].name, "");
            if (zoneList[i].name.ToLower() == zoneImgName.ToLower())
            {
                return i;
            }
        }
        return 0;
    }

    private string getZoneImageName(string gameId)
    {
        // For example, "0" gives "zone_phom" and "xocdia" gives "zone_xocDia". Any other id, such
        // as "5", becomes "zone_5".
        switch (gameId)
        {
            case "0": return "zone_phom";
            case "1": return "zone_TLMN";
            case "xocdia": return "zone_xocDia";
            default: return "zone_" + gameId;
        }
    }

    public void showChangePass()
    {
        // Toggle callbacks fire on both on and off, so the panel is set up only when the toggle
        // turns on.
        if (!changePassToggle.isOn) return;
        oldPassIF.text = newPassIF.text = reNewPassIF.text = "";
        userInfoPanel.SetActive(false);
        changePassPanel.SetActive(true);
        replayPanel.SetActive(false);
        achivePanel.SetActive(false);
        // Listeners are removed before they are added, so opening the panel several times doesn't
        // stack duplicate handlers. Button 0 submits and button 1 clears the three fields.
        var btns = changePassPanel.GetComponentsInChildren<Button>();
        btns[1].onClick.RemoveAllListeners();
        btns[0].onClick.RemoveAllListeners();
        btns[1].onClick.AddListener(() =>
        {
            oldPassIF.text = newPassIF.text = reNewPassIF.text = "";
        });
        btns[0].onClick.AddListener(() =>
        {
            // Each check shows its own dialog and stops at the first failure. The order is old
            // password, then new password, then confirmation. Each must be non-empty and at least
            // 6 characters, and the new and confirm values must also match the regex.
            if (oldPassIF.text.Length == 0)
            {
                LoadingControl.instance.errorText.text = "Bạn chưa điền mật khẩu.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            if (oldPassIF.text.Length < 6)
            {
                LoadingControl.instance.errorText.text = "Mật khẩu phải có độ dài từ 6 ký tự.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            if (newPassIF.text.Length == 0)
            {
                LoadingControl.instance.errorText.text = "Bạn chưa điền mật khẩu mới.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            if (newPassIF.text.Length < 6)
            {
                LoadingControl.instance.errorText.text = "Mật khẩu mới phải có độ dài từ 6 ký tự.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            // The text is lowercased before matching, so uppercase letters pass as well. For
            // example, "Abc123" passes, but "abc_123" fails because of the underscore.
            Regex checkRegex = new Regex("^[a-z0-9]+$");
            if (!checkRegex.IsMatch(newPassIF.text.ToLower()))
            {
                LoadingControl.instance.errorText.text = "Mật khẩu mới chỉ gồm các ký tự a-z, các số 0-9 và không được chứa ký tự đặc biệt";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }


            if (reNewPassIF.text.Length == 0)
            {
                LoadingControl.instance.errorText.text = "Bạn chưa xác nhận mật khẩu mới.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            if (reNewPassIF.text.Length < 6)
            {
                LoadingControl.instance.errorText.text = "Mật khẩu xác nhận phải có độ dài từ 6 ký tự.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }
            if (!checkRegex.IsMatch(reNewPassIF.text.ToLower()))
            {
                LoadingControl.instance.errorText.text = "Mật khẩu xác nhận chỉ gồm các ký tự a-z, các số 0-9 và không được chứa ký tự đặc biệt";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }

            // Compared exactly, with case, so "Abc123" and "abc123" count as different passwords.
            if (newPassIF.text != reNewPassIF.text)
            {
                LoadingControl.instance.errorText.text = "Mật khẩu mới không trung khớp.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);
                return;
            }
            LoadingControl.instance.loadingScene.SetActive(true);
            StartCoroutine(_changePass());

        });
    }

    /// <summary>
    /// After a 0.5 s wait it sends the old and new passwords, reading the fields at send time. The
    /// saved password is replaced only when rememberPass is stored as "true".
    /// </summary>
    private IEnumerator _changePass()
    {
        yield return new WaitForSeconds(0.5f);
        OutBounMessage req_changePass = new OutBounMessage("CHANGE_PASSWORD");
        {
            req_changePass.addHead();
            req_changePass.writeString(oldPassIF.text);
            req_changePass.writeString(newPassIF.text);
            App.ws.send(req_changePass.getReq(), (InBoundMessage res) =>
            {
                string rememberPass = PlayerPrefs.GetString("rememberPass");
                if (rememberPass == "true")
                {
                    PlayerPrefs.SetString("pass", reNewPassIF.text);
                }
                oldPassIF.text = newPassIF.text = reNewPassIF.text = "";
                LoadingControl.instance.errorText.text = "Đổi mật khẩu thành công.";
                LoadingControl.instance.clientDialog.SetActive(true);
                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                LoadingControl.instance.loadingScene.SetActive(false);

            }, true, 1);
        }
    }

    public void showRePlay()
    {
        if (!replayToggle) return;
        userInfoPanel.SetActive(false);
        changePassPanel.SetActive(false);
        replayPanel.SetActive(true);
        achivePanel.SetActive(false);
    }

	/// <summary>
	/// Requests the VIP level for the lowercased nickname. The reply gives a level string, then a
	/// current value and a maximum value.
	/// </summary>
	void getVip(){
        OutBounMessage req_svip = new OutBounMessage("CASH_OUT.GET_PLAYER_VIP_POINT");
        {
            req_svip.addHead();
            req_svip.writeString(CPlayer.nickName.ToLower());
            App.ws.send(req_svip.getReq(), (InBoundMessage res)=> {
                App.trace("RECV [CASH_OUT.GET_PLAYER_VIP_POINT]", "");

                string VIPlv = res.readString(false);
                int curVal = res.readInt();
                int maxVal = res.readInt();

                // A negative current or maximum shows only the level and hides the phone field.
                // Otherwise, for example, level text L with 30 and 100 is shown as "L 30/100".
                if (curVal < 0 || maxVal < 0) {
                    userTypeText.text = VIPlv;
                    userPhoneText.gameObject.SetActive(false);
                }
                else {
                    userTypeText.text = VIPlv + " "+ curVal + "/" + maxVal;
                    userPhoneText.gameObject.SetActive(true);
                }
            },true,1);
        }
	}

    /// <summary>
    /// Shows the confirm dialog with a handler that closes it, requests PHONE.ACTIVE and opens the
    /// returned link in a webview. Earlier confirm listeners are removed first, so only this one
    /// runs.
    /// </summary>
    public void doAuthen()
    {
        App.trace("RCV [CASH_OUT.EXCHANGE_ITEM]", "");
        LoadingControl.instance.loadingScene.SetActive(false);
        LoadingControl.instance.btnDoConfirm.onClick.RemoveAllListeners();
        LoadingControl.instance.btnDoConfirm.onClick.AddListener(() =>
        {
            LoadingControl.instance.closeConfirmDialog();
            OutBounMessage req_getlinkAuthen = new OutBounMessage("PHONE.ACTIVE");
            {
                req_getlinkAuthen.addHead();
                App.ws.send(req_getlinkAuthen.getReq(), (InBoundMessage res_getlinkAuthen) =>
                {
                    App.trace("[RECV] PHONE.ACTIVE", "");
                    string link = res_getlinkAuthen.readString(false);
                    LoadingControl.instance.openWebview(link,false);
                },true,1);
            }
        });

        LoadingControl.instance.confirmText.text = "- Xác thực số điện thoại để bảo mật tài khoản và kích hoạt VIP\n";
        LoadingControl.instance.blackPanel.SetActive(true);
        LoadingControl.instance.confirmDialogAnim.Play("DialogAnim");
    }

    public void openSettingPanel()
    {
        LoadingControl.instance.openSettingPanel();
    }

	/// <summary>
	/// Opening just shows the picker. Closing checks day 1–31, month 1–12 and year 1980–2010, then
	/// checks the day against the month before it writes "d/m/y" into the birth date field and
	/// hides the picker.
	/// </summary>
	public void openDatePicker(bool isOpen){
		if (isOpen) {
			datePicker.SetActive (true);
		} else {
			if (datePickerIpf[0].text == string.Empty || datePickerIpf[1].text == string.Empty || datePickerIpf[2].text == string.Empty) {
				App.showErr ("Vui lòng nhập đầy đủ thông tin",false,false);
				return;
			}
			if (int.Parse (datePickerIpf [0].text) < 1 || int.Parse (datePickerIpf [0].text) > 31) {
				App.showErr ("Sai định dạng",false,false);
				return;
			}
			if (int.Parse (datePickerIpf [1].text) < 1 || int.Parse (datePickerIpf [1].text) > 12) {
				App.showErr ("Sai định dạng",false,false);
				return;
			}
			if (int.Parse (datePickerIpf [2].text) < 1980 || int.Parse (datePickerIpf [2].text) > 2010) {
				App.showErr ("Sai định dạng",false,false);
				return;
			}
			// Months 4, 6, 9 and 11 allow at most 30 days, so 31/4/1990 is rejected.
			int[] dayInFeb = { 4, 6, 9, 11};
			List<int> myList = new List<int> (dayInFeb);
			if (myList.Contains (int.Parse(datePickerIpf [1].text))) {
				if (int.Parse (datePickerIpf [0].text) > 30) {
					App.showErr ("Sai định dạng",false,false);
					return;
				}
			}
			// In February, years divisible by 4 allow day 29. For example, 29/2/1984 is accepted,
			// while 29/2/1985 is rejected because only 28 days are allowed.
			if (int.Parse(datePickerIpf [1].text) == 2) {
				if (int.Parse (datePickerIpf [2].text) % 4 == 0) {
					if (int.Parse (datePickerIpf [0].text) > 29) {
						App.showErr ("Sai định dạng",false,false);
						return;
					}					
				} else {
					if (int.Parse (datePickerIpf [0].text) > 28) {
						App.showErr ("Sai định dạng",false,false);
						return;
					}					
				}
			}
				
			dateOfBirthText.text = datePickerIpf [0].text + "/" + datePickerIpf [1].text + "/" + datePickerIpf [2].text;
			datePicker.SetActive (false);
		}
	}
}
