/*
 * Runs the lobby screen of a card-game client. It talks to a server through App.ws and reads and
 * writes the shared player state in CPlayer. Start fills the user header and subscribes setBalance
 * to CPlayer.changed. It then sends requests that decide payment-button visibility, load the
 * scrolling headline and rejoin any table stored in CPlayer.currPath. Each feature (friends,
 * charts, free chip, card exchange, lucky wheel, Facebook sharing) works the same way: it builds
 * an OutBounMessage and sends it, then reads the reply fields in the exact order the server wrote
 * them, cloning a template object for each row. Panels slide in and out with DOTween, switching
 * lobbyPanel and LoadingControl's mini-game panel. Each coroutine here that loads another scene
 * first removes setBalance from CPlayer.changed and sets CPlayer.preScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LobbyControll : MonoBehaviour
{
    [Header("HideIos")]
    public GameObject[] hideInIos;

    [Header("Anim")]
    public Animator slideSceneAnim;
    [Header("Notification")]
    public Text headline_text;
    [Header("UserInfo")]
    public Text userNameText, manText, chipText, unreadTxt;
    public Image avatar_img;
    /// <summary>
    /// Singleton slot claimed in getInstance; setBalance checks it for null before writing any
    /// text.
    /// </summary>
    public static LobbyControll instance;
    public GameObject LobbyScene;
    public GameObject blackPanel;
    /// <summary>
    /// Buttons switched by _enter and checkXt: entries 1, 2 and 3 are hidden when the server hides
    /// payment, entry 3 is shown otherwise, and entry 0 is shown only when checkXt's conditions all
    /// pass.
    /// </summary>
    public Button[] btnList;
    /// <summary>
    /// sprts[0] becomes the button sprite of a pending row in the exchange history list.
    /// </summary>
    public Sprite[] sprts;
    /// <summary>
    /// Turned on by checkCurrPath while the client re-enters a stored table.
    /// </summary>
    public GameObject checkCurrNotiObj;
    [Header("FriendList")]
    public GameObject friendListPanel;
    public Animator friendListAnim;
    public GameObject friendNumPanel;
    public GameObject lobbyPanel;
    /// <summary>
    /// Parent that loadData empties and refills; rowFriendListContent is cloned once per row of
    /// three, elementFriendListContent once per friend, and emptyElementContent pads a short last
    /// row.
    /// </summary>
    public GameObject friendListContent;
    public GameObject rowFriendListContent;
    public GameObject elementFriendListContent;
    public GameObject emptyElementContent;
    public Text pageText;
    public RectTransform freindListPanelRect;
    /// <summary>
    /// Sent as the first byte of every FRIEND.LIST request, and also picks which buttons loadData
    /// wires on each friend cell.
    /// </summary>
    int boxType = 1;//0 - list addFriend, 1 - friend, 2 - friend invite
    /// <summary>
    /// Lower-cased search text sent with every FRIEND.LIST request; it stays in force for page
    /// changes and box switches until the next search replaces it.
    /// </summary>
    string keyword = string.Empty;
    /// <summary>
    /// Offset of the page last loaded; loadData sets it when the reply arrives, and changePage sets
    /// it to -1 to ask for the last page.
    /// </summary>
    short startPage = 1;
    /// <summary>
    /// Read from each FRIEND.LIST reply; changePage follows them only when they are above zero.
    /// </summary>
    short nextPage, prePage;
    /// <summary>
    /// Icons for friend-cell buttons: index 0 add, 2 delete, 3 accept invite, 4 report.
    /// </summary>
    public Sprite[] listBtn;
    [Header("Toggle Bot")]
    public Toggle friendListToggle;
    public Toggle addFriendToggle, inviteToggle;
    [Header("Search")]
    public InputField searchInput;
    [Header("Top Toggle")]
    public GameObject friendPanel;
    public GameObject groupPanel;
    public GameObject botBtnPanel;
    public Toggle friendTopToggle, groupTopToggle;
    //--------BXH---------
    [Header("===BXH===")]
    public GameObject chartPanel;
    /// <summary>
    /// Row template for the rich chart. The clearing loops delete children from the last down to
    /// index 1 and keep child 0, so the template must stay the first child of its parent.
    /// </summary>
    public GameObject topRichElement;
    public GameObject topGameEle;
    /// <summary>
    /// Entries 0 to 2 are the rank badges of the first three rows; entries 3 and 4 are the sex
    /// icons for true and false.
    /// </summary>
    public Sprite[] topRichElementSprites;
    /// <summary>
    /// Entry 0 holds the rich chart and entry 1 is shared by both game charts, as chosen in
    /// changeTopChartTog.
    /// </summary>
    public GameObject[] chartMidPanelLs;
    public Toggle[] chartTopTogLs;
    //--------FREE CHIP---------
    [Header("===FreeChip===")]
    public GameObject freeChipPanel;
    public GameObject authenPanel;
    //--------ĐỔI THƯỞNG-----------
    [Header("===ĐỔI THƯỞNG===")]
    public GameObject exchangeScene;
    /// <summary>
    /// Sprites 0 to 2, chosen by carrier code in setCardType.
    /// </summary>
    public Sprite[] exChange_cardType;
    public Sprite[] itemSpriteList;
    /// <summary>
    /// Toggle backgrounds styled by setCardType, one for each carrier in the order
    /// CASH_OUT.GET_DATA lists them.
    /// </summary>
    public Image[] toggleBack;
    public GameObject moneyToSelectPanel;
    public GameObject itemToSelectPanel;
    public GameObject exChangeHisElement;
    public GameObject exchangePolicyElement;
    /// <summary>
    /// carTypeTogList picks the carrier whose card is bought; exchangeTopTogList picks which of
    /// exchangePanelList is shown.
    /// </summary>
    public Toggle[] carTypeTogList, exchangeTopTogList;
    public GameObject[] exchangePanelList;
    public Text noteText;
    /// <summary>
    /// Flat list of carrier pairs: even index holds the code sent to the server and odd index the
    /// display name. Carrier k sits at 2k and 2k+1, so carrier 1 uses entries 2 and 3.
    /// </summary>
    List<string> exchangeInfoList;

    /// <summary>
    /// Both start at 0, so the first carrier toggle and the first exchange panel count as selected
    /// before the player touches anything.
    /// </summary>
    int preCardTypeIndex = 0, preExchangeTopTogId = 0;
    //--------SỰ KIỆN-----------
    [Header("===EVENT===")]
    public GameObject eventPanel;
    public Toggle eventToggle;
    public Text eventText;
    List<Toggle> eventTogList;
    //--------QUAY THƯỞNG-----------
    [Header("===LUCK WHEEL===")]
    public GameObject luckyWheelPanel;
    public Image wheelImage, luckyWheelAvarImage;
    /// <summary>
    /// Child 0 is the buy-spins panel; child 1 is hidden while the wheel turns and shown again with
    /// the prize.
    /// </summary>
    public GameObject[] luckyWheelChidlPanel;
    /// <summary>
    /// Slots: 0 remaining spins, 1 status or prize, 2 nickname, 3 chip, 4 man, 5 price of the
    /// chosen spin pack; setBalance also writes slots 3 and 4.
    /// </summary>
    public Text[] luckyWheelText;
    public Dropdown luckyWheelDropDown;
    /// <summary>
    /// Facebook user id stored only by the two login callbacks and sent with
    /// SOCIAL.COMPLETE_FB_SHARING.
    /// </summary>
    string fbUesrId = string.Empty;
    /// <summary>
    /// Parallel to itemCostList and itemSpriteList by index; the length of itemList drives the loop
    /// in _changeExchangeTopTog, so the other two need at least as many entries.
    /// </summary>
    string[] itemList = { "Iphone 6", "Sony Z3 Plus", "SS Note 4", "Ipad Air 2", "Lumina 830", "Zenfone 2 ZE551", "Sky VEGA IRON", "Lumia 730" };
    int[] itemCostList = { 70, 60, 50, 40, 30, 25, 20, 15 };
    /// <summary>
    /// Starts at -1 so that the first changeEventTog(0) passes its "changed" test.
    /// </summary>
    int preEventTogId = -1;
    int luckyRotate = -1;
    /// <summary>
    /// Set from the server when the wheel opens, then lowered by one for each spin reply and raised
    /// by each purchase; between those points it is only a local count.
    /// </summary>
    int reMainSpin = -1;
    /// <summary>
    /// Stored when the spin reply arrives so that _turnedLuckyWheel, which iTween calls with no
    /// arguments, can show it after the animation.
    /// </summary>
    int lastPrizeVal = -1;
    /// <summary>
    /// Maps the number of spins in a pack to its chip price; the dropdown text is parsed back into
    /// this key.
    /// </summary>
    Dictionary<int, int> spinList;
    int numberOfSpin = 1;

    /// <summary>
    /// Maps a lobby zone key to the server's game code in CPlayer.gameName and a display title,
    /// then loads the table list. For example "phom" sets gameName "0" and "xidach" sets
    /// "blackjack". Keys with no case return without showing loading or changing scene.
    /// </summary>
    public void enterZone(string zone)
    {
        switch (zone)
        {
            case "tlmn":
                CPlayer.gameName = "1";
                CPlayer.gameNameFull = "TIẾN LÊN MIỀN NAM";
                break;
            case "xocdia":
                CPlayer.gameName = "xocdia";
                CPlayer.gameNameFull = "XÓC ĐĨA";
                break;
            case "maubinh":
                CPlayer.gameName = "maubinh";
                CPlayer.gameNameFull = "MẬU BINH";
                break;
            case "phom":
                CPlayer.gameName = "0";
                CPlayer.gameNameFull = "PHỎM";
                break;
            case "xito":
                CPlayer.gameName = "xito";
                CPlayer.gameNameFull = "XÌ TỐ";
                break;
            case "xidach":
                CPlayer.gameName = "blackjack";
                CPlayer.gameNameFull = "XÌ DZÁCH";
                break;
            case "chan":
                CPlayer.gameName = "chan";
                CPlayer.gameNameFull = "CHẮN";
                break;
            case "poker":
                CPlayer.gameName = "poker";
                CPlayer.gameNameFull = "POKER";
                break;
            // The slot machine has its own scene, so this case returns before the shared
            // table-list load below.
            case "slotmachine":
                CPlayer.gameName = "Slot";
                CPlayer.gameNameFull = "Slot Machine";
                LoadingControl.instance.loadingScene.SetActive(true);
                StartCoroutine(openSlotMachine());
                return;
            default:
                return;
        }
        LoadingControl.instance.loadingScene.SetActive(true);
        StartCoroutine(openTLMN());
    }

    /// <summary>
    /// Loads TableList for every table game chosen in enterZone, not only the one in its name.
    /// setBalance is removed first so that the destroyed lobby no longer receives CPlayer.changed.
    /// </summary>
    IEnumerator openTLMN()
    {
        LoadingControl.instance.blackkkkkk.SetActive(true);
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "Lobby";
        SceneManager.LoadScene("TableList");
        yield return new WaitForSeconds(0.05f);
    }

    IEnumerator openSlotMachine()
    {
        LoadingControl.instance.blackkkkkk.SetActive(true);
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "Lobby";
        SceneManager.LoadScene("SlotMachineScene");
        yield return new WaitForSecondsRealtime(0.05f);
    }

    /// <summary>
    /// These three mini-game entry points only forward to LoadingControl with true.
    /// </summary>
    public void showIQuay()
    {
        LoadingControl.instance.showIQuay(true);
    }

    public void showDapTrung()
    {
        LoadingControl.instance.showDapTrung(true);
    }

    public void showTaiXiu()
    {
        LoadingControl.instance.showTaiXiu(true);
    }

    /// <summary>
    /// runInBackground keeps the player loop running while the app is unfocused. Claiming the
    /// singleton comes before anything else touches instance.
    /// </summary>
    void Awake()
    {
        Application.runInBackground = true;
        getInstance();
        LobbyScene.SetActive(true);
    }

    /// <summary>
    /// The first lobby to wake keeps the static slot; any later copy destroys its own GameObject
    /// and leaves instance pointing at the first.
    /// </summary>
    void getInstance()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Apart from resetting baiDep and starting sound, all setup needs a nickname longer than one
    /// character, taken here as a logged-in player. The three server calls at the end run in the
    /// order payment check, headline, table rejoin.
    /// </summary>
    void Start()
    {
        //reset baidep
        CPlayer.baiDep = string.Empty;

        LoadingControl.instance.playRandomBgSound();

        LoadingControl.instance.playBgSound();

        if (CPlayer.nickName != null && CPlayer.nickName.Length > 1)
        {
            StartCoroutine(LoadingControl.instance._start());

            LoadingControl.instance.miniGamePanel.SetActive(true);

            LoadingControl.instance.playBgSound();

            // This subscription must be matched by the "-=" in every scene-leaving coroutine of
            // this class.
            CPlayer.changed += setBalance;

            // The full name wins when it is not empty; either name is then cut to 9 characters by
            // App.formatNickName.
            string nickName = CPlayer.fullName.Length == 0 ? CPlayer.nickName : CPlayer.fullName;
            nickName = App.formatNickName(nickName, 9);
            userNameText.text = nickName;

            // Negative balances show as "0" rather than being formatted.
            manText.text = CPlayer.manBalance >= 0 ? App.formatMoney(CPlayer.manBalance + string.Empty) : "0";

            chipText.text = CPlayer.chipBalance >= 0 ? App.formatMoney(CPlayer.chipBalance + string.Empty) : "0";

            if (CPlayer.unread > 0)
            {
                unreadTxt.text = CPlayer.unread + string.Empty;
                unreadTxt.transform.parent.gameObject.SetActive(true);
            }

            // The avatar loads in a coroutine, so the header can appear before the image does.
            StartCoroutine(App.loadImg(avatar_img, App.getAvatarLink2(CPlayer.avatar + string.Empty, (int)CPlayer.id), true));

            _enter();

            getHeadLine();

            checkCurrPath();
        }
    }

    /// <summary>
    /// Sends two independent requests. STORE_REVIEW_BYPASS_EX carries platform, version and
    /// provider; a reply byte of 1 sets CPlayer.hidePayment and hides buttons 1 to 3, any other
    /// value shows button 3 and lets checkXt decide button 0. BAIDEP.SHOW sets CPlayer.baidepActive
    /// when its int is 1.
    /// </summary>
    void _enter()
    {
        OutBounMessage outb = new OutBounMessage("UTIL.STORE_REVIEW_BYPASS_EX");
        outb.addHead();
        outb.writeAcii(App.getDevicePlatform());
        outb.writeAcii(App.getVersion());
        outb.writeAcii(App.getProvider());
        App.ws.send(outb.getReq(), res =>
        {
            CPlayer.hidePayment = res.readByte() == 1 ? true : false;
            if (CPlayer.hidePayment)
            {
                btnList[1].transform.gameObject.SetActive(false);
                btnList[3].transform.gameObject.SetActive(false);
                btnList[2].transform.gameObject.SetActive(false);
            }
            else
            {
                btnList[3].transform.gameObject.SetActive(true);
                checkXt();
            }
        }, true);

        OutBounMessage outGetConfig = new OutBounMessage("BAIDEP.SHOW");
        outGetConfig.addHead();
        App.ws.send(outGetConfig.getReq(), res =>
        {
            CPlayer.baidepActive = res.readInt() == 1;
        }, true);
    }

    /// <summary>
    /// Shows btnList[0] only if payment is not hidden, no phone reload is pending and a phone
    /// number is known; in any other case it returns and leaves the button as it was.
    /// </summary>
    public void checkXt()
    {
        if (CPlayer.hidePayment || CPlayer.needRetryToLoadPhone)
        {
            return;
        }

        if (CPlayer.phoneNumber.Equals(string.Empty))
        {
            return;
        }

        btnList[0].transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handler for CPlayer.changed, keyed by "man" or "chip"; it writes the same formatted text to
    /// the lobby header and to the lucky-wheel copy (wheel slot 4 for man, 3 for chip). Other keys
    /// change nothing.
    /// </summary>
    void setBalance(string type)
    {
        if (type == "man" && instance != null)
        {
            Text manWheelText = luckyWheelText[4];
            string manText_txt = CPlayer.manBalance >= 0 ? App.formatMoney(CPlayer.manBalance + string.Empty) : "0";
            manText.text = manText_txt;
            manWheelText.text = manText_txt;
        }

        if (type == "chip" && instance != null)
        {
            Text chipWheelText = luckyWheelText[3];
            string chipText_txt = CPlayer.chipBalance >= 0 ? App.formatMoney(CPlayer.chipBalance + string.Empty) : "0";
            chipText.text = chipText_txt;
            chipWheelText.text = chipText_txt;
        }
    }

    /// <summary>
    /// Flags the back press, hides the mini games, stops the music and closes the socket. It leaves
    /// the scene change to _back, which runs a frame later.
    /// </summary>
    public void back()
    {
        CPlayer.lobbyBtnBackIsPressed = true;
        CPlayer.erroShowing = false;
        LoadingControl.instance.miniGamePanel.SetActive(false);
        LoadingControl.instance.stopSoundBg();
        App.ws.getWS().Close();
        StartCoroutine(_back());
    }

    /// <summary>
    /// A realtime wait is unaffected by Time.timeScale. The delay comes before LoadScene and the
    /// unsubscribe.
    /// </summary>
    IEnumerator _back()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "Lobby";
        SceneManager.LoadScene("LoginScene");
    }

    /// <summary>
    /// Reads a count byte, then that many strings, each followed by ten tabs that space items in
    /// the ticker. For example, two headlines "A" and "B" give "A" + ten tabs + "B" + ten tabs. A
    /// count of zero leaves the string empty, so the built-in welcome line is shown instead.
    /// </summary>
    public void getHeadLine()
    {
        OutBounMessage eventInMsg = new OutBounMessage("UTIL.GET_HEADLINES");
        eventInMsg.addHead();
        App.ws.send(eventInMsg.getReq(), res =>
        {
            string stringHl = string.Empty;
            int sizeHl = res.readByte();
            for (int i = 0; i < sizeHl; i++)
            {
                stringHl = stringHl + res.readStrings(false) + "\t\t\t\t\t\t\t\t\t\t";
            }
            App.trace("count - " + sizeHl + ", headline = " + stringHl, string.Empty);
            headline_text.text = stringHl.Length > 0 ? stringHl : "Chào mừng bạn đến với Bribetra Club .\t\t\t\t\t\t\t\t\t\tChúc bạn chơi game vui vẻ!";
        }, true);
    }

    /// <summary>
    /// Rejoins a table whose path was stored before reaching the lobby. GET_TABLE_DATA and
    /// ENTER_PLACE are sent one after the other without waiting for the first reply. The scene
    /// change happens in the ENTER_PLACE reply.
    /// </summary>
    public void checkCurrPath()
    {
        if (CPlayer.currPath != string.Empty)
        {
            OutBounMessage outGetCurr = new OutBounMessage("GET_TABLE_DATA");
            outGetCurr.addHead();
            outGetCurr.writeAcii(CPlayer.currPath);

            App.ws.send(outGetCurr.getReq(), res =>
            {
                // The reader is sequential, so each player record has to be read in full to reach
                // the room meta that follows, even though only maxBet is kept.
                string pName = res.readAscii();
                int metaSize = res.readByte();
                for (int i = 0; i < metaSize; i++)
                {
                    long pId = res.readLong();
                    string nickName = res.readAscii();
                    string avatar = res.readAscii();
                    int avatarId = res.readShort();
                    long balance = res.readLong();
                    long chipBalance = res.readLong();
                    long manBalance = res.readLong();
                    int pos = res.readByte();
                }
                int rSize = res.readByte();//room meta
                for (int i = 0; i < rSize; i++)
                {
                    string key = res.readAscii();
                    string value = res.readString(false);
                    if (key == "maxBet")
                    {
                        // int.Parse throws if the server sends a maxBet that is not a plain
                        // integer.
                        CPlayer.tableMaxBet = int.Parse(value);
                    }
                }
                int length = res.readByte();
                // Prefixes the next byte with a minus sign; a byte of 3 gives "-3".
                CPlayer.betAmtOfTableToGo = "-" + res.readByte();
                App.trace("AMT ID = " + CPlayer.betAmtOfTableToGo, string.Empty);
            }, true);

            // Makes back from the game return to the table list rather than the lobby.
            CPlayer.preScene = "TableList";

            checkCurrNotiObj.SetActive(true);
            // The second dot-separated segment of the path is the game code matched below; a path
            // with fewer than two segments throws here.
            string[] arr = CPlayer.currPath.Split('.');
            CPlayer.gameName = arr[1];

            OutBounMessage outEnter = new OutBounMessage("ENTER_PLACE");
            outEnter.addHead();
            outEnter.writeAcii(CPlayer.currPath);
            outEnter.writeString(CPlayer.currPass);
            outEnter.writeByte(1);//boxId
            // The stored path and password are cleared as soon as they are written into the
            // message, so a later Start does not try to rejoin again.
            CPlayer.currPath = string.Empty;
            CPlayer.currPass = string.Empty;

            App.ws.send(outEnter.getReq(), res =>
            {
                App.trace("[ENTERED TABLE]", string.Empty);
                // The table scene loads only if no error dialog is up when the reply arrives; a
                // game code without a case leaves the player in the lobby.
                if (!CPlayer.erroShowing)
                {
                    switch (arr[1])
                    {
                        case "1":
                            CPlayer.gameNameFull = "TLMN";
                            StartCoroutine(openTLMNTable());
                            break;
                        case "xocdia":
                            CPlayer.gameNameFull = "XÓC ĐĨA";
                            StartCoroutine(openXDTable());
                            break;
                        case "maubinh":
                            CPlayer.gameNameFull = "MẬU BINH";
                            StartCoroutine(openMBTable());
                            break;
                        case "0":
                            CPlayer.gameNameFull = "PHỎM";
                            StartCoroutine(openCurrTable("Phom"));
                            break;
                        case "xito":
                            CPlayer.gameNameFull = "XÌ TỐ";
                            StartCoroutine(openCurrTable("XiTo"));
                            break;
                        case "blackjack":
                            CPlayer.gameNameFull = "XÌ DZÁCH";
                            StartCoroutine(openCurrTable("XiDach"));
                            break;
                        case "poker":
                            CPlayer.gameNameFull = "POKER";
                            StartCoroutine(openCurrTable("Poker"));
                            break;
                    }
                }
            }, true);
        }
    }

    /// <summary>
    /// TLMN, XocDia and MauBinh have their own openers; openCurrTable takes the scene name for the
    /// other games. All four set preScene "TableList" for the back path.
    /// </summary>
    IEnumerator openTLMNTable()
    {
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "TableList";
        SceneManager.LoadScene("TLMN");
        yield return new WaitForSecondsRealtime(0.05f);
    }

    IEnumerator openXDTable()
    {
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "TableList";
        SceneManager.LoadScene("XocDia");
        yield return new WaitForSecondsRealtime(0.05f);
    }

    IEnumerator openMBTable()
    {
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "TableList";
        SceneManager.LoadScene("MauBinh");
        yield return new WaitForSecondsRealtime(0.05f);
    }

    IEnumerator openCurrTable(string s)
    {
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "TableList";
        SceneManager.LoadScene(s);
        yield return new WaitForSecondsRealtime(0.05f);
    }

    /// <summary>
    /// Starts loading the current page at once. The panel appears after 0.5 s and the lobby is
    /// hidden 0.3 s later, so the lobby stays visible under the opening animation.
    /// </summary>
    public void openFriendList()
    {
        LoadingControl.instance.miniGamePanel.SetActive(false);
        StartCoroutine(_openFriendList());
    }

    IEnumerator _openFriendList()
    {
        loadData(startPage, "all");
        yield return new WaitForSeconds(0.5f);
        friendListPanel.SetActive(true);
        friendListAnim.Play("FriendsListAnim");
        yield return new WaitForSeconds(0.3f);

        lobbyPanel.SetActive(false);
    }

    /// <summary>
    /// The lobby is reactivated before the rewind animation plays, and the list panel is switched
    /// off 0.1 s later. The mini-game panel stays hidden on this path.
    /// </summary>
    public void closeFriendList()
    {
        LoadingControl.instance.miniGamePanel.SetActive(false);
        lobbyPanel.SetActive(true);
        friendListAnim.Play("FriendsListAnimReWind");
        StartCoroutine(_closefriendList());
    }

    IEnumerator _closefriendList()
    {
        yield return new WaitForSeconds(0.1f);
        friendListPanel.SetActive(false);
    }

    /// <summary>
    /// Clears the list, then sends boxType, keyword and the start offset. The reply holds a count
    /// byte, that many friend records, then prePage and nextPage shorts. Records are laid out three
    /// to a row. With exactly 10 records the loop stops at 1 left, so 9 fill three full rows and
    /// the tenth is read after the loop without being shown. With 4 records, row two gets one
    /// friend and two blank cells. A count of zero builds no rows.
    /// </summary>
    public void loadData(short start, string showType)
    {//showType - all, onl
        List<GameObject> destroyList = new List<GameObject>();
        // Children are gathered first and destroyed afterwards, so the transform is not changed
        // while it is being enumerated.
        foreach (Transform child in friendListContent.transform)
        {
            destroyList.Add(child.gameObject);
        }
        destroyList.ForEach(child => Destroy(child));
        OutBounMessage outmesgFriendList = new OutBounMessage("FRIEND.LIST");
        outmesgFriendList.addHead();
        outmesgFriendList.writeByte(boxType);
        outmesgFriendList.writeString(keyword);
        outmesgFriendList.writeShort(start);
        App.ws.send(outmesgFriendList.getReq(), (InBoundMessage res) =>
        {
            int dataSize = res.readByte();
            App.trace("FRIEND NUM = " + dataSize, string.Empty);
            int size = dataSize;
            // The bound is 1 when exactly ten records came back and 0 otherwise; see the worked
            // cases above.
            while (dataSize > (size == 10 ? 1 : 0))
            {
                GameObject rowObj = Instantiate(rowFriendListContent);
                rowObj.transform.SetParent(friendListContent.transform);
                rowObj.transform.localScale = Vector3.one;
                rowObj.transform.localPosition = Vector3.zero;

                for (int i = 0; i < 3; i++)
                {
                    long playerId = res.readLong();
                    string nickName = res.readAscii();
                    bool isOnl = res.readByte() == 1 ? true : false;
                    int avatarId = res.readShort();
                    string avatar = res.readAscii();
                    long chip = res.readLong();
                    long man = res.readLong();
                    bool otpEnabled = res.readByte() == 1 ? true : false;

                    // In "onl" mode an offline record is still read from the stream, but i-- keeps
                    // its cell slot free for the next record in the same row.
                    if (showType == "onl")
                    {
                        if (isOnl)
                        {
                            GameObject listEle = Instantiate(elementFriendListContent);
                            listEle.transform.SetParent(rowObj.transform);
                            listEle.transform.localScale = Vector3.one;
                            listEle.transform.localPosition = Vector3.zero;
                            //nickname
                            listEle.GetComponentsInChildren<Text>()[0].text = nickName;
                            //trang thai
                            listEle.GetComponentsInChildren<Text>()[1].text = App.formatNickName(LoadingControl.instance.getStatus(playerId), 20);
                            //avatar
                            StartCoroutine(App.loadImg(listEle.GetComponentsInChildren<Image>()[1], App.getAvatarLink2(avatar + string.Empty, avatarId), false));
                        }
                        else
                        {
                            i--;
                        }
                    }
                    else
                    {
                        GameObject listEle = Instantiate(elementFriendListContent);
                        listEle.transform.SetParent(rowObj.transform);
                        listEle.transform.localScale = Vector3.one;
                        listEle.transform.localPosition = Vector3.zero;
                        //nickname
                        listEle.GetComponentsInChildren<Text>()[0].text = nickName;
                        //trang thai
                        listEle.GetComponentsInChildren<Text>()[1].text = App.formatNickName(LoadingControl.instance.getStatus(playerId), 15);
                        //avatar
                        Image avatarImg = listEle.GetComponentsInChildren<Image>()[2];
                        // Button 0 opens the info view. Each lambda captures locals declared
                        // inside this iteration, so each cell keeps its own player id and
                        // nickname.
                        listEle.GetComponentsInChildren<Button>()[0].onClick.AddListener(() =>
                        {
                            openFriendInfo(playerId, nickName);
                        });
                        StartCoroutine(App.loadImg(avatarImg, App.getAvatarLink2(avatar + string.Empty, avatarId), false));
                        //nút 1
                        if (boxType == 0)
                        {
                            Button btn1 = listEle.GetComponentsInChildren<Button>()[1];
                            btn1.GetComponentsInChildren<Image>()[0].sprite = listBtn[0];
                            btn1.onClick.AddListener(() =>
                            {
                                OutBounMessage outAdd2FriendList = new OutBounMessage("FRIEND.CREATE");
                                outAdd2FriendList.addHead();
                                outAdd2FriendList.writeLong(playerId);
                                outAdd2FriendList.writeAcii(nickName);
                                App.ws.send(outAdd2FriendList.getReq(), (resDeleteFriend) =>
                                {
                                    // switchBotToggle reloads only while the matching toggle is
                                    // still on, so a reply after the player switched boxes does
                                    // not overwrite the other list.
                                    switchBotToggle(0);
                                }, true);
                            });
                            //btn report
                            Button btn2 = listEle.GetComponentsInChildren<Button>()[2];
                            btn2.GetComponentsInChildren<Image>()[0].sprite = listBtn[4];
                            btn2.onClick.AddListener(() =>
                            {
                                CPlayer.friendNicName = nickName;
                                LoadingControl.instance.reportPanel_textList[0].text = App.formatNickName(nickName, 15);
                                LoadingControl.instance.openReportPanel(playerId, false, false);
                            });
                        }
                        // Invite box: button 1 accepts with FRIEND.CREATE and button 2 shows a
                        // dialog naming the nickname and sends FRIEND.DELETE. Both reload the
                        // invite list once the server answers.
                        if (boxType == 2)
                        {//btn accept invite
                            Button btn1 = listEle.GetComponentsInChildren<Button>()[1];
                            btn1.GetComponentsInChildren<Image>()[0].sprite = listBtn[3];
                            btn1.onClick.AddListener(() =>
                            {
                                OutBounMessage outAdd2FriendList = new OutBounMessage("FRIEND.CREATE");
                                outAdd2FriendList.addHead();
                                outAdd2FriendList.writeLong(playerId);
                                outAdd2FriendList.writeAcii(nickName);
                                App.ws.send(outAdd2FriendList.getReq(), (resDeleteFriend) =>
                                {
                                    switchBotToggle(2);
                                }, true);
                            });
                            //btn delete frined->invitefriend
                            Button btn2 = listEle.GetComponentsInChildren<Button>()[2];
                            btn2.GetComponentsInChildren<Image>()[0].sprite = listBtn[2];
                            btn2.onClick.AddListener(() =>
                            {
                                LoadingControl.instance.errorText.text = "Xóa id = " + nickName;
                                LoadingControl.instance.clientDialog.SetActive(true);
                                LoadingControl.instance.cliendDialogAnim.Play("DialogAnim");
                                OutBounMessage outDeleteFriend = new OutBounMessage("FRIEND.DELETE");
                                outDeleteFriend.addHead();
                                outDeleteFriend.writeLong(playerId);
                                outDeleteFriend.writeAcii(nickName);
                                App.ws.send(outDeleteFriend.getReq(), (resDeleteFriend) =>
                                {
                                    switchBotToggle(2);
                                }, true);
                            });
                        }
                        // Friend box: button 1 opens friend info, the same as button 0, and button
                        // 2 reports.
                        if (boxType == 1)
                        {//btn infomration and report on friendlist
                            Button btn1 = listEle.GetComponentsInChildren<Button>()[1];
                            //btn infomation
                            btn1.onClick.AddListener(() =>
                            {
                                openFriendInfo(playerId, nickName);
                            });
                            //btn report
                            Button btn2 = listEle.GetComponentsInChildren<Button>()[2];
                            btn2.GetComponentsInChildren<Image>()[0].sprite = listBtn[4];
                            btn2.onClick.AddListener(() =>
                            {
                                CPlayer.friendNicName = nickName;
                                LoadingControl.instance.reportPanel_textList[0].text = App.formatNickName(nickName, 15);
                                LoadingControl.instance.openReportPanel(playerId, false, false);
                            });
                        }
                    }
                    // dataSize counts down across rows, so when it reaches zero the current row is
                    // the last one.
                    dataSize--;
                    if (dataSize <= 0)
                    {
                        // Pads the last row to three cells: a row ending at i 0 gets two blanks,
                        // at i 1 one blank, and at i 2 none.
                        if (i == 0 && size != 10)
                        {
                            GameObject listEle1 = Instantiate(emptyElementContent);
                            listEle1.transform.SetParent(rowObj.transform);
                            listEle1.transform.localScale = Vector3.one;
                            listEle1.transform.localPosition = Vector3.zero;
                            GameObject listEle2 = Instantiate(emptyElementContent);
                            listEle2.transform.SetParent(rowObj.transform);
                            listEle2.transform.localScale = Vector3.one;
                            listEle2.transform.localPosition = Vector3.zero;
                        }
                        if (i == 1 && size != 10)
                        {
                            GameObject listEle1 = Instantiate(emptyElementContent);
                            listEle1.transform.SetParent(rowObj.transform);
                            listEle1.transform.localScale = Vector3.one;
                            listEle1.transform.localPosition = Vector3.zero;
                        }
                        break;
                    }
                }
            }
            // The tenth record is read only to move past it, so that prePage and nextPage are read
            // from the right place.
            if (size == 10)
            {
                long playerId = res.readLong();
                string nickName = res.readAscii();
                bool isOnl = res.readByte() == 1 ? true : false;
                int avatarId = res.readShort();
                string avatar = res.readAscii();
                long chip = res.readLong();
                long man = res.readLong();
                bool otpEnabled = res.readByte() == 1 ? true : false;
            }

            // The display page is the ceiling of start / 10: start 1 gives 1 and start 21 gives 3.
            // For start -1 the ceiling is 0, which shows the last-page label.
            double page = Math.Ceiling(start / 10.0);

            prePage = res.readShort();
            nextPage = res.readShort();
            // startPage changes only once the reply arrives, so a failed request keeps the
            // previous offset.
            startPage = start;

            if (page == 0)
                pageText.text = "Trang cuối";
            else
                pageText.text = "Trang " + page;
            App.trace("Load trang " + prePage + "next page = " + nextPage, string.Empty);
        }, true);
    }

    /// <summary>
    /// Toggle handler for the three bottom tabs. It fires when a toggle turns on and when one turns
    /// off, so it acts only when the matching toggle is on. It then sets boxType and reloads from
    /// offset 1.
    /// </summary>
    public void switchBotToggle(int type)
    {
        if (type == 1)
        {
            if (friendListToggle.isOn)
            {
                boxType = 1;//friendlist
                StartCoroutine(_switchBotToggle());
            }
        }

        if (type == 0)
        {
            if (addFriendToggle.isOn)
            {
                boxType = 0;//add friend
                StartCoroutine(_switchBotToggle());
            }
        }

        if (type == 2)
        {
            if (inviteToggle.isOn)
            {
                boxType = 2;//add invited
                StartCoroutine(_switchBotToggle());
            }
        }
    }

    /// <summary>
    /// Loads offset 1 in "all" mode with the current boxType and keyword.
    /// </summary>
    IEnumerator _switchBotToggle()
    {
        loadData(1, "all");
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// The text is lower-cased before it is stored. The reload after 0.5 s starts again at offset 1
    /// with the current boxType.
    /// </summary>
    public void searchUser()
    {
        keyword = searchInput.text.ToLower();
        StartCoroutine(_search());
    }

    IEnumerator _search()
    {
        yield return new WaitForSeconds(0.5f);

        loadData(1, "all");
    }

    public void openPlayerInfo()
    {
        StartCoroutine(_openPlayerInfo());
    }

    /// <summary>
    /// Hides the mini games and unsubscribes before loading PlayerScene; preScene "Login" is what
    /// that scene receives as its origin.
    /// </summary>
    IEnumerator _openPlayerInfo()
    {
        LoadingControl.instance.miniGamePanel.SetActive(false);
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "Login";
        SceneManager.LoadScene("PlayerScene");
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// CPlayer.friendId is set at once, while LoadingControl is asked to show the friend 0.5 s
    /// later.
    /// </summary>
    public void openFriendInfo(long playerId, string nickName)
    {
        CPlayer.friendId = playerId;
        StartCoroutine(_openFriendInfo(playerId, nickName));
    }

    IEnumerator _openFriendInfo(long playerId, string nickName)
    {
        yield return new WaitForSeconds(0.5f);

        LoadingControl.instance.StartShowFriendInfo(nickName);
    }

    /// <summary>
    /// Button 1 goes to the first page, 2 to prePage, 3 to nextPage and 4 to the last page (offset
    /// -1). Buttons 2 to 4 do nothing when the page they need is 0 or less, so on page 1 with
    /// prePage 0, button 2 does nothing. Button 4 also needs a next page to exist.
    /// </summary>
    public void changePage(int btnNum)
    {
        if (btnNum == 1)
        {
            //nút trang đầu
            startPage = 1;
            StartCoroutine(_changePage(startPage));
        }

        if (btnNum == 3 && nextPage > 0)
        {
            //down trang
            startPage = nextPage;
            StartCoroutine(_changePage(startPage));
        }

        if (btnNum == 2 && prePage > 0)
        {
            //up trang
            startPage = prePage;
            StartCoroutine(_changePage(startPage));
        }

        if (btnNum == 4 && nextPage > 0)
        {
            //trang cuối
            startPage = -1;
            StartCoroutine(_changePage(startPage));
        }
    }

    IEnumerator _changePage(short page)
    {
        loadData(page, "all");
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Each toggle's handler acts only when that toggle is on. The bottom friend-box buttons are
    /// shown only with the friend panel.
    /// </summary>
    public void changeTopToggle(int togNum)
    {
        if (friendTopToggle.isOn && togNum == 0)
        {
            groupPanel.SetActive(false);
            friendPanel.SetActive(true);
            botBtnPanel.SetActive(true);
        }
        if (groupTopToggle.isOn && togNum == 1)
        {
            groupPanel.SetActive(true);
            friendPanel.SetActive(false);
            botBtnPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Records the lobby as the origin in openFrom before LoadingControl opens the recharge or
    /// exchange scene.
    /// </summary>
    public void showRechargeScene(bool toOpen)
    {
        LoadingControl.instance.loadingScene.SetActive(true);
        LoadingControl.instance.openFrom = "lobby";
        LoadingControl.instance.showExChangeScene(toOpen);
    }

    public void oPenFanpage()
    {
        Application.OpenURL("https://www.facebook.com/examplegameclub/");
    }

    /// <summary>
    /// Slide pattern shared by the other panels. Opening places the panel at y 960, activates it
    /// and tweens to zero in 0.35 s; when the tween ends it hides the lobby, selects toggle 0 and
    /// loads the rich chart. Closing shows the lobby first so it sits under the moving panel. It
    /// then tweens back to 960, deactivates the panel and restores the mini games.
    /// </summary>
    public void oPenCharts(bool toOpen)
    {
        RectTransform rtf = chartPanel.GetComponent<RectTransform>();
        if (!toOpen)
        {
            lobbyPanel.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, 960), 0.35f).OnComplete(() =>
            {
                chartPanel.SetActive(false);
                LoadingControl.instance.miniGamePanel.SetActive(true);
            });
        }
        else
        {
            rtf.anchoredPosition = new Vector2(0, 960);
            chartPanel.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, Vector2.zero, 0.35f).OnComplete(() =>
            {
                lobbyPanel.SetActive(false);
                chartTopTogLs[0].isOn = true;
                changeTopChartTog(0);
            });
        }
    }

    /// <summary>
    /// Type 0 loads the rich chart with a loading overlay and clears its rows inside the reply.
    /// Types 1 and 2 share the topGameEle template and clear before sending. Each clear keeps child
    /// 0, the template, and the reply's count byte then drives one clone per record.
    /// </summary>
    void getTopListData(int type)
    {
        switch (type)
        {
            case 0:
                OutBounMessage res_TOP_RUBY_PLAYERS = new OutBounMessage("TOP_RICH_PLAYER");
                res_TOP_RUBY_PLAYERS.addHead();
                App.showLoading(true);
                App.ws.send(res_TOP_RUBY_PLAYERS.getReq(), res =>
                {
                    Transform objParent = topRichElement.transform.parent;
                    int childs = objParent.GetChildCount();
                    for (int i = childs - 1; i > 0; i--)
                    {
                        DestroyImmediate(objParent.GetChild(i).gameObject);
                    }
                    int size = res.readByte();
                    for (int i = 0; i < size; i++)
                    {
                        // Rich-chart record order: id, nickname, online byte, chip, man, avatar id
                        // byte, sex byte, avatar string; changing any read shifts every later
                        // field.
                        long playerId = res.readLong();
                        string nickName1 = res.readAscii();
                        bool isOnl = res.readByte() == 1 ? true : false;
                        long chip = res.readLong();
                        long man = res.readLong();
                        int avatarId = res.readByte();
                        bool sex = res.readByte() == 1 ? true : false;
                        string avatar = res.readAscii();
                        GameObject topEle = Instantiate(topRichElement, topRichElement.transform.parent, false);
                        Text[] testss = topEle.GetComponentsInChildren<Text>();
                        testss[0].text = nickName1;
                        testss[1].text = App.formatNickName(LoadingControl.instance.getStatus(playerId), 30);
                        testss[2].text = App.formatMoney(chip + string.Empty);
                        Image[] eleImgArr = topEle.GetComponentsInChildren<Image>();
                        //top
                        if (i < 3)
                        {
                            eleImgArr[1].sprite = topRichElementSprites[i];
                        }
                        else
                        {
                            eleImgArr[1].gameObject.SetActive(false);
                        }
                        // A sex byte of 1 selects sprite 3, any other value sprite 4.
                        eleImgArr[4].sprite = sex ? topRichElementSprites[3] : topRichElementSprites[4];
                        //avatar
                        StartCoroutine(App.loadImg(eleImgArr[2], App.getAvatarLink2(avatar, (int)playerId), overrideObj: true));

                        topEle.SetActive(true);
                    }
                    App.showLoading(false);
                }, true);
                break;
            case 1:
                Transform objParent1 = topGameEle.transform.parent;
                int childs1 = objParent1.GetChildCount();
                for (int i = childs1 - 1; i > 0; i--)
                {
                    DestroyImmediate(objParent1.GetChild(i).gameObject);
                }
                OutBounMessage res_TOP_XOC_DIA_PLAYER = new OutBounMessage("UTIL.TOP_XOC_DIA_PLAYER");
                res_TOP_XOC_DIA_PLAYER.addHead();
                App.ws.send(res_TOP_XOC_DIA_PLAYER.getReq(), res_TOP_XOC_DIA =>
                {
                    int size = res_TOP_XOC_DIA.readByte();
                    for (int i = 0; i < size; i++)
                    {
                        // Game-chart record order: id, nickname, avatar, an int shown as a
                        // percentage, then a long score shown in points.
                        long playerId = res_TOP_XOC_DIA.readLong();
                        string nickName = res_TOP_XOC_DIA.readString(false);
                        string avatar = res_TOP_XOC_DIA.readString(false);
                        int xxNumber = res_TOP_XOC_DIA.readInt();
                        long score = res_TOP_XOC_DIA.readLong();

                        GameObject topEle = Instantiate(topGameEle, topGameEle.transform.parent, false);
                        Text[] testss = topEle.GetComponentsInChildren<Text>();
                        testss[0].text = nickName;
                        testss[1].text = App.formatNickName(LoadingControl.instance.getStatus(playerId), 30);
                        testss[2].text = xxNumber + "%";
                        testss[3].text = App.formatMoney(score + string.Empty) + " điểm";
                        Image[] eleImgArr = topEle.GetComponentsInChildren<Image>();
                        //top
                        if (i < 3)
                        {
                            eleImgArr[1].sprite = topRichElementSprites[i];
                        }
                        else
                        {
                            eleImgArr[1].gameObject.SetActive(false);
                        }
                        //avatar
                        StartCoroutine(App.loadImg(eleImgArr[2], App.getAvatarLink2(avatar, 0), overrideObj: true));

                        topEle.SetActive(true);
                    }

                }, true);
                break;
            case 2:
                objParent1 = topGameEle.transform.parent;
                childs1 = objParent1.GetChildCount();
                for (int i = childs1 - 1; i > 0; i--)
                {
                    DestroyImmediate(objParent1.GetChild(i).gameObject);
                }
                OutBounMessage out_TOP_EGGY_PLAYER = new OutBounMessage("UTIL.TOP_EGGY_PLAYER");
                out_TOP_EGGY_PLAYER.addHead();
                App.ws.send(out_TOP_EGGY_PLAYER.getReq(), res_TOP_EGGY_PLAYER =>
                {
                    int size = res_TOP_EGGY_PLAYER.readByte();
                    for (int i = 0; i < size; i++)
                    {
                        long playerId = res_TOP_EGGY_PLAYER.readLong();
                        string nickName = res_TOP_EGGY_PLAYER.readString(false);
                        string avatar = res_TOP_EGGY_PLAYER.readString(false);
                        int xxNumber = res_TOP_EGGY_PLAYER.readInt();
                        long score = res_TOP_EGGY_PLAYER.readLong();

                        GameObject topEle = Instantiate(topGameEle, topGameEle.transform.parent, false);
                        Text[] testss = topEle.GetComponentsInChildren<Text>();
                        testss[0].text = nickName;
                        testss[1].text = App.formatNickName(LoadingControl.instance.getStatus(playerId), 30);
                        // This chart has no percentage column, so the slot is blanked even though
                        // the int is still read.
                        testss[2].text = string.Empty;
                        testss[3].text = App.formatMoney(score + string.Empty) + " điểm";
                        Image[] eleImgArr = topEle.GetComponentsInChildren<Image>();
                        //top
                        if (i < 3)
                        {
                            eleImgArr[1].sprite = topRichElementSprites[i];
                        }
                        else
                        {
                            eleImgArr[1].gameObject.SetActive(false);
                        }
                        //avatar
                        StartCoroutine(App.loadImg(eleImgArr[2], App.getAvatarLink2(avatar, 0), overrideObj: true));

                        topEle.SetActive(true);
                    }

                }, true);
                break;
        }
    }

    /// <summary>
    /// Makes the three chart toggles act as radio buttons. The turn-off event is ignored, and the
    /// chosen toggle becomes non-interactable so clicking it again cannot turn it off. For example,
    /// id 2 turns off toggles 0 and 1, shows mid panel 1 and loads the eggy chart.
    /// </summary>
    public void changeTopChartTog(int id)
    {
        if (!chartTopTogLs[id].isOn)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {//xu - phu hao, thang, tong diem
            if (i != id)
            {
                chartTopTogLs[i].isOn = false;
                chartTopTogLs[i].interactable = true;
            }
            else
            {
                chartTopTogLs[i].isOn = true;
                chartTopTogLs[i].interactable = false;
            }
        }
        if (id == 0)
        {
            chartMidPanelLs[0].SetActive(true);
            chartMidPanelLs[1].SetActive(false);
        }
        else
        {
            chartMidPanelLs[1].SetActive(true);
            chartMidPanelLs[0].SetActive(false);
        }

        getTopListData(id);
    }

    /// <summary>
    /// The server answers PHONE.ACTIVE with a link, which LoadingControl opens in a webview.
    /// </summary>
    public void doAuthen()
    {
        OutBounMessage out_getlinkAuthen = new OutBounMessage("PHONE.ACTIVE");
        out_getlinkAuthen.addHead();
        App.ws.send(out_getlinkAuthen.getReq(), res_getlinkAuthen =>
        {
            App.trace("[RECV] PHONE.ACTIVE", string.Empty);
            string linkAuthen = res_getlinkAuthen.readString(false);
            LoadingControl.instance.openWebview(linkAuthen, false);
        }, true);
    }

    /// <summary>
    /// The phone-verification panel is hidden when a phone number is known, a reload is pending or
    /// payment is hidden. The slide itself follows the same open and close pattern as oPenCharts.
    /// </summary>
    public void showFreeChip(bool toOpen)
    {
        if (!CPlayer.phoneNumber.Equals(string.Empty) || CPlayer.needRetryToLoadPhone || CPlayer.hidePayment)
        {
            authenPanel.SetActive(false);
        }
        RectTransform rtf = freeChipPanel.GetComponent<RectTransform>();
        if (!toOpen)
        {
            lobbyPanel.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, 960), 0.35f).OnComplete(() =>
            {
                freeChipPanel.SetActive(false);
                LoadingControl.instance.miniGamePanel.SetActive(true);
            });
        }
        else
        {
            LoadingControl.instance.miniGamePanel.SetActive(false);
            rtf.anchoredPosition = new Vector2(0, 960);
            freeChipPanel.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, Vector2.zero, 0.35f).OnComplete(() =>
            {
                lobbyPanel.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Only shows an "in development" message.
    /// </summary>
    public void _showFreeChip()
    {
        App.showErr("Tính năng đang được phát triển.", false, false);
    }

    /// <summary>
    /// new Uri throws if the server sends a link or photo URL that is not absolute.
    /// </summary>
    private void _shareFB(string link, string title, string des, string photoUrl)
    {
        FB.ShareLink(new Uri(link), title, des,
            new Uri(photoUrl),
            this.ShareCallback);
    }

    /// <summary>
    /// A cancelled or failed share only shows an error. On success the stored Facebook user id is
    /// sent with SOCIAL.COMPLETE_FB_SHARING. The server's reply text is then shown and the loading
    /// overlay hidden.
    /// </summary>
    private void ShareCallback(IShareResult result)
    {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
            App.showErr("Share không thành công! ", false, false);
        }
        else
        {
            if (!string.IsNullOrEmpty(result.PostId))
            {
                // Print post identifier of the shared content
                Debug.Log(result.PostId);
            }
            // Share succeeded, with or without postID
            App.trace("ShareLink success!", string.Empty);
            OutBounMessage outb = new OutBounMessage("SOCIAL.COMPLETE_FB_SHARING");
            outb.addHead();
            outb.writeString(fbUesrId);
            App.ws.send(outb.getReq(), res =>
            {
                App.showErr(res.readString(false), false, false);
                LoadingControl.instance.loadingScene.SetActive(false);
            }, true);
        }
    }

    /// <summary>
    /// When not logged in it logs out, then requests read permissions; AuthCallback calls shareFB
    /// again after a successful login. When logged in it asks the server for share content, sending
    /// the provider. The reply gives link, title, photo URL and description, and they are passed to
    /// _shareFB in the order link, title, description, photo.
    /// </summary>
    public void shareFB()
    {
        if (!LoadingControl.instance.loadingScene.activeSelf)
        {
            LoadingControl.instance.loadingScene.SetActive(true);
        }

        if (!FB.IsLoggedIn)
        {
            FB.LogOut();
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }
        else
        {
            OutBounMessage outb = new OutBounMessage("SOCIAL.VALIDATE_FB_SHARING");
            outb.addHead();
            outb.writeAcii(App.getProvider());
            App.ws.send(outb.getReq(), res =>
            {
                string link = res.readString(false);
                string title = res.readString(false);
                string photoUrl = res.readString(false);
                string des = res.readString(false);
                App.trace("link = " + link + "|title = " + title + "|image = " + photoUrl + "des " + des, string.Empty);
                PlayerPrefs.SetString("clickFB", "true");
                _shareFB(link, title, des, photoUrl);
            }, true);
        }
    }

    /// <summary>
    /// Logs the token's user id and permissions, stores the id for the completion message and
    /// re-enters shareFB, which now takes the logged-in branch. If login fails it only logs, and
    /// the loading overlay shown by shareFB stays up.
    /// </summary>
    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            fbUesrId = result.AccessToken.UserId;
            shareFB();
        }
        else
        {
            Debug.Log("User cancelled login");
            App.trace("Bạn chưa đăng nhập FB", string.Empty);
        }
    }

    /// <summary>
    /// Mirrors shareFB: login goes through AuthCallback2, and a logged-in player gets the mobile
    /// app-invite dialog.
    /// </summary>
    public void fbInvite()
    {
        if (!LoadingControl.instance.loadingScene.activeSelf)
        {
            LoadingControl.instance.loadingScene.SetActive(true);
        }

        if (!FB.IsLoggedIn)
        {
            FB.LogOut();
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback2);
        }
        else
        {
            FB.Mobile.AppInvite(
                new Uri("https://fb.me/APP_LINK_ID"),
                new Uri("https://images.example/invite.png"),
                AppInviteCallback
            );

        }
    }


    void AuthCallback2(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            fbUesrId = result.AccessToken.UserId;
            fbInvite();
        }
        else
        {
            Debug.Log("User cancelled login");
            App.trace("Bạn chưa đăng nhập FB", string.Empty);
        }
    }

    /// <summary>
    /// Hides the loading overlay whatever the invite result was.
    /// </summary>
    private void AppInviteCallback(IAppInviteResult result)
    {
        LoadingControl.instance.loadingScene.SetActive(false);
    }

    /// <summary>
    /// Same slide pattern as oPenCharts; opening also hides the mini games, and the exchange
    /// content is filled by _showExChange.
    /// </summary>
    public void showExchange(bool toOpen)
    {
        RectTransform rtf = exchangeScene.GetComponent<RectTransform>();
        if (!toOpen)
        {
            lobbyPanel.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, 960), 0.35f).OnComplete(() =>
            {
                exchangeScene.SetActive(false);
                LoadingControl.instance.miniGamePanel.SetActive(true);
            });
        }
        else
        {
            LoadingControl.instance.miniGamePanel.SetActive(false);
            rtf.anchoredPosition = new Vector2(0, 960);
            exchangeScene.SetActive(true);

            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, Vector2.zero, 0.35f).OnComplete(() =>
            {
                lobbyPanel.SetActive(false);
            });
        }
    }

    /// <summary>
    /// If CPlayer.shouldShowRefine is "1", the refine dialog opens instead and nothing is
    /// requested. Otherwise the panel slides in only after CASH_OUT.GET_DATA answers. The reply
    /// gives a carrier count with a code and full name for each, then an item count with a value
    /// and a chip cost for each, then a note string.
    /// </summary>
    public void _showExChange()
    {
        if (CPlayer.shouldShowRefine.Equals("1"))
        {
            LoadingControl.instance._showRefineDialog(true);
            return;
        }

        OutBounMessage getDataCashOut = new OutBounMessage("CASH_OUT.GET_DATA");
        getDataCashOut.addHead();
        App.ws.send(getDataCashOut.getReq(), res =>
        {
            showExchange(true);
            if (exchangeInfoList == null)
            {
                exchangeInfoList = new List<string>();
            }
            else
            {
                exchangeInfoList.Clear();
            }
            Transform objParent = moneyToSelectPanel.transform.parent;
            int childs = objParent.GetChildCount();
            for (int i = childs - 1; i > 0; i--)
            {
                DestroyImmediate(objParent.GetChild(i).gameObject);
            }

            int telcoSize = res.readByte();//dataSize
            for (int i = 0; i < telcoSize; i++)
            {
                string telco = res.readAscii();
                // Pairs are added as code then name, which keeps the even/odd layout that the
                // confirm handler indexes.
                exchangeInfoList.Add(telco); //even
                string telcoFull = res.readString(false);
                setCardType(telco, toggleBack[i]);
                exchangeInfoList.Add(telcoFull);//odd
            }

            int itemSize = res.readByte();
            for (int i = 0; i < itemSize; i++)
            {
                int value = res.readInt();
                int cost = res.readInt();
                GameObject itemObj = Instantiate(moneyToSelectPanel, moneyToSelectPanel.transform.parent, false);
                Text[] eleTextArr = itemObj.GetComponentsInChildren<Text>();
                //tiền quy đổi
                eleTextArr[0].text = App.formatMoney(value + string.Empty) + "VNĐ";
                //số chip cần để đổi
                eleTextArr[2].text = App.formatMoney(cost + string.Empty) + "CHIP";
                Button eleBtn = itemObj.GetComponent<Button>();

                // Clicking a denomination rewires the shared confirm button. RemoveAllListeners
                // keeps an earlier pick from firing too. preCardTypeIndex is read when the player
                // confirms, so the carrier is whichever toggle is on at that moment; with index 2
                // the code comes from entry 4 and the name from entry 5.
                eleBtn.onClick.AddListener(() =>
                {
                    LoadingControl.instance.btnDoConfirm.onClick.RemoveAllListeners();
                    LoadingControl.instance.btnDoConfirm.onClick.AddListener(() =>
                    {
                        LoadingControl.instance.closeConfirmDialog();
                        OutBounMessage outCashOutItem = new OutBounMessage("CASH_OUT.EXCHANGE_ITEM");
                        outCashOutItem.addHead();
                        outCashOutItem.writeAcii(exchangeInfoList[preCardTypeIndex * 2]);
                        outCashOutItem.writeInt(value);
                        App.ws.send(outCashOutItem.getReq(), res_exchange =>
                        {
                            string mesg_notify = res_exchange.readString(false);
                            App.showErr(mesg_notify, false, false);
                        }, true);
                    });
                    LoadingControl.instance.confirmText.text = "Bạn có chắc chắn muốn đổi thẻ cào " + exchangeInfoList[preCardTypeIndex * 2 + 1] + " " + App.formatMoney(value + string.Empty) + " bằng " + App.formatMoney(cost + string.Empty) + " CHIP không?";
                    LoadingControl.instance.blackPanel.SetActive(true);
                    LoadingControl.instance.confirmDialogAnim.Play("DialogAnim");
                });

                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector2.zero;
                itemObj.SetActive(true);
            }
            string noteT = res.readString(false);
            noteText.text = noteT;
        }, true);
    }

    /// <summary>
    /// Each of the three known carrier codes gets its card sprite (0 to 2), its label and its label
    /// colour; any other code leaves the image and text as they were.
    /// </summary>
    void setCardType(string code, Image sprite)
    {
        switch (code)
        {
            case "VMS":
                sprite.overrideSprite = exChange_cardType[0];
                Text vmsText = sprite.gameObject.GetComponentInChildren<Text>();
                vmsText.text = "MOBIFONE";
                vmsText.color = new Color32(232, 29, 29, 255);
                break;
            case "VNP":
                sprite.overrideSprite = exChange_cardType[1];
                Text vnpText = sprite.gameObject.GetComponentInChildren<Text>();
                vnpText.text = "VINAPHONE";
                vnpText.color = new Color32(31, 164, 255, 255);
                break;
            case "VTT":
                sprite.overrideSprite = exChange_cardType[2];
                Text vttText = sprite.gameObject.GetComponentInChildren<Text>();
                vttText.text = "VIETTEL";
                vttText.color = new Color32(246, 124, 42, 255);
                break;
        }
    }

    /// <summary>
    /// Remembers the carrier index only when it differs from the current one and its toggle turned
    /// on, so turn-off events are ignored.
    /// </summary>
    public void changeCardTypeTog(int id)
    {
        if (preCardTypeIndex != id)
        {
            if (carTypeTogList[id].isOn)
            {
                preCardTypeIndex = id;
            }
        }
    }

    /// <summary>
    /// Swaps the visible panel and fills its content; changing to the same id or handling a
    /// turn-off event does nothing.
    /// </summary>
    public void changeExchangeTopTog(int id)
    {
        if (preExchangeTopTogId != id)
        {
            if (exchangeTopTogList[id].isOn)
            {
                exchangePanelList[preExchangeTopTogId].SetActive(false);
                exchangePanelList[id].SetActive(true);
                preExchangeTopTogId = id;
                _changeExchangeTopTog(id);
            }
        }
    }

    /// <summary>
    /// Id 1 builds the gadget list from the local arrays; every button only shows a "not eligible"
    /// message naming the item. Costs are shown with an "M CHIP" suffix, so 70 becomes "70M CHIP".
    /// Id 0 has no branch here.
    /// </summary>
    void _changeExchangeTopTog(int id)
    {
        if (id == 1)
        {//eletechn
            Transform objParent = itemToSelectPanel.transform.parent;
            int childs = objParent.GetChildCount();
            for (int i = childs - 1; i > 0; i--)
            {
                DestroyImmediate(objParent.GetChild(i).gameObject);
            }

            for (int i = 0; i < itemList.Length; i++)
            {
                GameObject itemObj = Instantiate(itemToSelectPanel, itemToSelectPanel.transform.parent, false);
                Text[] textArr = itemObj.GetComponentsInChildren<Text>();
                textArr[0].text = itemList[i];
                textArr[2].text = itemCostList[i] + "M CHIP";
                itemObj.GetComponentsInChildren<Image>()[2].sprite = itemSpriteList[i];
                Button btn = itemObj.GetComponentInChildren<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    App.showErr("Bạn chưa đủ điều kiện để đổi " + textArr[0].text, false, false);
                });

                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector2.zero;
                itemObj.SetActive(true);
            }
        }
        // History reply: a count byte, then detail, status, amount and invoice strings for each
        // row; rows are numbered from 1. A row with an invoice gets a button that shows the part
        // before the first '-' and the part after it on two lines. A row whose status is the
        // pending text gets a cancel label with sprts[0]. Any other row hides its button.
        if (id == 2)
        {//lịch sử
            Transform objParent = exChangeHisElement.transform.parent;
            int childs = objParent.GetChildCount();
            for (int i = childs - 1; i > 0; i--)
            {
                DestroyImmediate(objParent.GetChild(i).gameObject);
            }
            OutBounMessage getHistory = new OutBounMessage("CASH_OUT.GET_HISTORY");
            getHistory.addHead();
            App.ws.send(getHistory.getReq(), res =>
            {
                int historySize = res.readByte();
                for (int i = 0; i < historySize; i++)
                {
                    string detail = res.readString(false);
                    string status = res.readString(false);
                    string money = res.readString(false);
                    string invoice = res.readString(false);
                    GameObject historyOb = Instantiate(exChangeHisElement, exChangeHisElement.transform.parent, false);
                    Text[] eleTextArr = historyOb.GetComponentsInChildren<Text>();
                    //stt
                    eleTextArr[0].text = (i + 1).ToString();
                    //nha mang
                    eleTextArr[1].text = detail;
                    //trạng thái
                    eleTextArr[2].text = status;
                    //gia tri quy doi
                    eleTextArr[3].text = money;

                    Button btn = historyOb.GetComponentInChildren<Button>();
                    if (invoice != string.Empty)
                    {
                        btn.onClick.AddListener(() =>
                        {
                            string[] splitS = invoice.Split('-');
                            App.showErr(splitS[0] + "\n" + splitS[1], false, false);
                        });
                    }
                    else if (status == "Đang chờ duyệt")
                    {
                        btn.transform.GetComponentInChildren<Text>().text = "HỦY";
                        btn.image.sprite = sprts[0];
                    }
                    else
                    {
                        btn.gameObject.SetActive(false);
                    }

                    historyOb.SetActive(true);
                }
            }, true);
        }
        // The policy reply starts with a title string that is read and dropped, then a count byte
        // and four strings for each row.
        if (id == 3)
        {//chính sách
            Transform objParent = exchangePolicyElement.transform.parent;
            int childs = objParent.GetChildCount();
            for (int i = childs - 1; i > 0; i--)
            {
                Destroy(objParent.GetChild(i).gameObject);
            }
            OutBounMessage getPolicy = new OutBounMessage("CASH_OUT.GET_POLICY");
            getPolicy.addHead();

            App.ws.send(getPolicy.getReq(), res =>
            {
                res.readStrings(false);//tittle
                int policySize = res.readByte();
                for (int i = 0; i < policySize; i++)
                {
                    GameObject policyOb = Instantiate(exchangePolicyElement, exchangePolicyElement.transform.parent, false);
                    Text[] textArr = policyOb.GetComponentsInChildren<Text>();
                    textArr[0].text = res.readString(false);
                    textArr[1].text = res.readString(false);
                    textArr[2].text = res.readString(false);
                    textArr[3].text = res.readString(false);

                    policyOb.SetActive(true);
                }
            }, true);
        }
    }

    public void openMessenger()
    {
        LoadingControl.instance.miniGamePanel.SetActive(false);
        StartCoroutine(_openMessenger());
    }

    /// <summary>
    /// Same scene-leaving steps as openTLMN, with MessengerScene as the target.
    /// </summary>
    IEnumerator _openMessenger()
    {
        LoadingControl.instance.blackkkkkk.SetActive(true);
        CPlayer.changed -= setBalance;
        CPlayer.preScene = "Lobby";
        SceneManager.LoadScene("MessengerScene");
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// Ignores toOpen and only shows an "in development" message.
    /// </summary>
    public void showEventPanel(bool toOpen)
    {
        App.showErr("Tính năng đang phát triển.", false, false);
    }

    /// <summary>
    /// Rebuilds ten event toggles. Each listener stores its sibling index minus one, because the
    /// template is child 0, so the first clone maps to event 0. It then selects event 0.
    /// </summary>
    void _showEventPanel()
    {
        Transform objParent = eventToggle.transform.parent;
        int childs = objParent.GetChildCount();
        for (int i = childs - 1; i > 0; i--)
        {
            DestroyImmediate(objParent.GetChild(i).gameObject);
        }
        if (eventTogList == null)
        {
            eventTogList = new List<Toggle>();
        }
        else
        {
            eventTogList.Clear();
        }
        for (int i = 0; i < 10; i++)
        {
            Toggle togOfEvent = Instantiate(eventToggle, eventToggle.transform.parent, false);
            togOfEvent.gameObject.SetActive(true);

            togOfEvent.onValueChanged.RemoveAllListeners();
            int temp = togOfEvent.transform.GetSiblingIndex();
            togOfEvent.onValueChanged.AddListener((changed) =>
            {
                if (changed)
                {
                    changeEventTog(temp - 1);
                }
            });
            eventTogList.Add(togOfEvent);
        }

        eventTogList[0].isOn = true;
        changeEventTog(0);
    }

    /// <summary>
    /// Updates the label only when the id changes and its toggle is on; the label shows the event
    /// number as id + 1.
    /// </summary>
    void changeEventTog(int id)
    {
        if (preEventTogId != id)
        {
            if (eventTogList[id].isOn)
            {
                preEventTogId = id;
                //set lai txt cua su kien
                eventText.text = "SỰ KIỆN THỨ " + (id + 1);
            }
        }
    }

    /// <summary>
    /// Closing hides the dim panel, slides up, then deactivates the wheel and restores the mini
    /// games. Opening waits for GET_REMAIN_SPIN before anything is shown. It then fills the spin
    /// count, name and balances, resets the status line, hides the buy panel and copies the lobby
    /// avatar's override sprite. After that it slides in.
    /// </summary>
    public void showLuckyWheelPanel(bool toOpen)
    {
        RectTransform rtf = luckyWheelPanel.GetComponent<RectTransform>();
        if (!toOpen)
        {
            blackPanel.SetActive(false);
            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, 960), 0.35f).OnComplete(() =>
            {
                luckyWheelPanel.SetActive(false);
                LoadingControl.instance.miniGamePanel.SetActive(true);
            });
        }
        else
        {//load data
            OutBounMessage outGetRemain = new OutBounMessage("GET_REMAIN_SPIN");
            outGetRemain.addHead();
            App.ws.send(outGetRemain.getReq(), res =>
            {
                reMainSpin = res.readInt();
                luckyWheelText[0].text = "Lượt quay\n" + reMainSpin;
                luckyWheelText[2].text = App.formatNickName(CPlayer.nickName, 20);
                luckyWheelText[3].text = App.formatMoney(CPlayer.chipBalance + string.Empty);
                luckyWheelText[4].text = App.formatMoney(CPlayer.manBalance + string.Empty);
                rtf.anchoredPosition = new Vector2(0, 960);
                luckyWheelPanel.SetActive(true);
                luckyWheelText[1].text = "Bấm QUAY để bắt đầu!";
                luckyWheelChidlPanel[0].SetActive(false);
                // With a placeholder avatar the material is cleared before the sprite is copied.
                if (CPlayer.fakeAva)
                {
                    luckyWheelAvarImage.material = null;
                }
                luckyWheelAvarImage.sprite = avatar_img.overrideSprite;

                LoadingControl.instance.miniGamePanel.SetActive(false);
                blackPanel.SetActive(true);
                DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, Vector2.zero, 0.35f);

            }, true);
        }
    }

    /// <summary>
    /// The reply gives a prize index byte, a currency string and a value int. The count is lowered
    /// locally rather than read again, and the value is kept for display once the spin ends.
    /// </summary>
    public void turnLuckyWheel()
    {
        OutBounMessage outGetRemain = new OutBounMessage("SPIN_LUCKY_WHEEL");
        outGetRemain.addHead();
        App.ws.send(outGetRemain.getReq(), res =>
        {
            reMainSpin--;
            luckyWheelText[0].text = "Lượt quay\n" + reMainSpin;
            int prize = res.readByte();
            string currency = res.readString(false);
            int val = res.readInt();
            lastPrizeVal = val;
            _turnLuckyWheel(prize);
        }, true);
    }

    void _turnLuckyWheel(int prize)
    {
        // Sector p spans 30p-15 to 30p+15 degrees. 30(p-0.5) is its start plus 15, and
        // Random.Range(3, 27) adds 3 to 26 more, so the stop point falls within that sector. The
        // wheel then makes 4 or 5 full extra turns. For prize 2, offset 10 and 4 turns: rotate =
        // floor(45 + 10) = 55, so the target is -1440 - 55 = -1495.
        float rotate = Mathf.Floor(30 * (prize - 0.5f) + UnityEngine.Random.Range(3, 27));
        int rightRotate = -360 * UnityEngine.Random.Range(4, 6) - (int)rotate;//roll right

        Vector3 desRotationWay = new Vector3(0, 0, rightRotate);
        luckyWheelChidlPanel[1].SetActive(false);
        // iTween eases the wheel to that angle over 3 s and then calls _turnedLuckyWheel by name
        // on this object.
        iTween.RotateTo(wheelImage.gameObject, iTween.Hash("rotation", desRotationWay, "EaseType", iTween.EaseType.easeOutCirc, "time", 3f, "onComplete", nameof(_turnedLuckyWheel), "onCompleteTarget", this.gameObject));
    }

    void _turnedLuckyWheel()
    {
        luckyWheelChidlPanel[1].SetActive(true);
        luckyWheelText[1].text = App.formatMoney(lastPrizeVal + string.Empty) + " CHIP";
    }

    /// <summary>
    /// Id 0 loads spin packs. It clears the map, the dropdown options and the listeners, then
    /// requests ROULETTE.GET_DATA, whose reply gives a count and a spin-count byte and price int
    /// for each pack. The first pack becomes the default. Id 1 closes the buy panel. Any other id
    /// buys numberOfSpin spins, and the reply adds them to the local count.
    /// </summary>
    public void buySpin(int id)
    {
        switch (id)
        {
            case 0:
                if (spinList == null)
                {
                    spinList = new Dictionary<int, int>();
                }
                else
                {
                    spinList.Clear();
                }
                luckyWheelDropDown.options.Clear();
                luckyWheelDropDown.onValueChanged.RemoveAllListeners();
                // The chosen option's text is parsed back into a spin count and used as the key to
                // look up its price.
                luckyWheelDropDown.onValueChanged.AddListener((pickedId) =>
                {
                    numberOfSpin = int.Parse(luckyWheelDropDown.options[pickedId].text);
                    luckyWheelText[5].text = App.formatMoney(spinList[numberOfSpin] + string.Empty);
                });

                OutBounMessage outGetData = new OutBounMessage("ROULETTE.GET_DATA");
                outGetData.addHead();
                App.ws.send(outGetData.getReq(), res =>
                {
                    int size = res.readByte();
                    for (int i = 0; i < size; i++)
                    {
                        int num = res.readByte();
                        int cost = res.readInt();
                        spinList.Add(num, cost);
                        luckyWheelDropDown.options.Add(new Dropdown.OptionData() { text = num.ToString() });

                    }
                    luckyWheelDropDown.captionText.text = luckyWheelDropDown.options[0].text;
                    numberOfSpin = int.Parse(luckyWheelDropDown.options[0].text);
                    luckyWheelText[5].text = App.formatMoney(spinList[numberOfSpin] + string.Empty);

                    luckyWheelChidlPanel[0].SetActive(true);
                }, true);
                break;
            case 1:
                luckyWheelChidlPanel[0].SetActive(false);
                break;
            default:
                OutBounMessage out_BUY_ITEM = new OutBounMessage("BUY_ITEM");
                out_BUY_ITEM.addHead();
                out_BUY_ITEM.writeAcii("WOODEN_WHEEL");
                out_BUY_ITEM.writeByte(numberOfSpin);
                App.ws.send(out_BUY_ITEM.getReq(), (resBuy) =>
                {
                    // The local count is raised by the amount that was ordered; the reply's
                    // contents are not read.
                    reMainSpin = reMainSpin + numberOfSpin;

                    luckyWheelText[0].text = "Lượt quay\n" + reMainSpin;
                    App.showErr("Giao dịch thành công, bạn có thêm " + numberOfSpin + " lượt quay may mắn", false, false);
                }, true);

                break;
        }


    }

    /// <summary>
    /// Only forwards to LoadingControl's settings panel.
    /// </summary>
    public void openSettingPanel()
    {
        LoadingControl.instance.openSettingPanel();
    }
}
