/*
 * Runs as one persistent object. Awake keeps the first instance, destroys later copies and loads
 * the mute and invite settings, and the static instance lets App and other code reach its dialogs
 * and panels. Start opens the socket to the saved server, logs in with the saved user and
 * password, copies the reply into CPlayer, sends BALANCE_CHANGED with a balance callback and then
 * loads the lobby scene. The remaining methods open or close panels, play sounds and animate coins
 * flying across coinPanel.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingControl : MonoBehaviour
{
    public static LoadingControl instance;
    public GameObject loadingScene, blackkkkkk, miniGamePanel;
    [Header("Dialogs")]
    public GameObject clientDialog;
    public Text errorText;
    public Animator cliendDialogAnim;
    public GameObject blackPanel;
    public Text confirmText;
    public Button btnDoConfirm;
    public Animator confirmDialogAnim;
    [Header("Panels")]
    public GameObject reportPanel;
    public Text[] reportPanel_textList;
    public GameObject friendInfoPanel;
    public Text[] friendInfoTexts;
    public GameObject rechargePanel, refinePanel, settingPanel;
    public GameObject iQuayPanel, dapTrungPanel, taiXiuPanel;
    public string openFrom;
    [Header("Sound")]
    public bool mute, bandInvitation;
    public AudioSource bgSound, effectSound;
    public AudioClip[] bgClips, effectClips;
    public RectTransform coinPanel;
    public Sprite coinSprite;

    void Awake()
    {
        // When a scene holding another copy loads, that copy removes itself and returns before it
        // can replace instance.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // GetInt gives 0 for a missing key, so both settings start off.
        mute = PlayerPrefs.GetInt("mute") == 1;
        bandInvitation = PlayerPrefs.GetInt("invite") == 1;
    }

    void Start()
    {
        App.ws = new GameSocket(PlayerPrefs.GetString("server"));
        App.ws.connect();
        OutBounMessage req = new OutBounMessage("LOGIN");
        req.addHead();
        req.writeAcii(PlayerPrefs.GetString("user"));
        req.writeString(PlayerPrefs.GetString("pass"));
        // The reads must follow the LOGIN reply's field order, because InBoundMessage has one
        // cursor. The lobby loads only inside this callback, so the scene change waits for the
        // login reply.
        App.ws.send(req.getReq(), res =>
        {
            CPlayer.id = res.readLong();
            CPlayer.nickName = res.readAscii();
            CPlayer.fullName = res.readString();
            CPlayer.avatar = res.readAscii();
            CPlayer.chipBalance = res.readLong();
            CPlayer.manBalance = res.readLong();
            CPlayer.phoneNumber = res.readAscii();
            CPlayer.unread = res.readShort();
            CPlayer.hotline = res.readString();
            CPlayer.currPath = res.readAscii();
            CPlayer.shouldShowRefine = res.readAscii();
            CPlayer.logType = "0";
            OutBounMessage balance = new OutBounMessage("BALANCE_CHANGED");
            balance.addHead();
            // The callback reads chip and then man balance, and raises changed for each after both
            // are stored.
            App.ws.sendHandler(balance.getReq(), push =>
            {
                CPlayer.chipBalance = push.readLong();
                CPlayer.manBalance = push.readLong();
                CPlayer.changed?.Invoke("chip");
                CPlayer.changed?.Invoke("man");
            });
            SceneManager.LoadScene("LobbyScene");
        });
    }

    public IEnumerator _start()
    {
        // Waits one frame before hiding the overlay and the loading screen.
        yield return null;
        blackkkkkk.SetActive(false);
        loadingScene.SetActive(false);
    }

    public string getStatus(long playerId)
    {
        // The status is chosen by id modulo 9, so id 20 gets the third line. A negative id gives a
        // negative index and throws.
        return CPlayer.defaultStatus[playerId % CPlayer.defaultStatus.Length];
    }

    public void closeConfirmDialog()
    {
        blackPanel.SetActive(false);
    }

    public void openReportPanel(long playerId, bool fromTable, bool fromChat)
    {
        reportPanel.SetActive(true);
    }

    public void StartShowFriendInfo(string nickName)
    {
        OutBounMessage req = new OutBounMessage("PLAYER_PROFILE");
        req.addHead();
        req.writeLong(CPlayer.friendId);
        // The request sends the friend id, a byte 15 and the nickname. The reply fills the first
        // two texts, so friendInfoTexts needs at least two entries, and the panel appears only
        // after they are filled.
        req.writeByte(15);
        req.writeAcii(nickName);
        App.ws.send(req.getReq(), res =>
        {
            friendInfoTexts[0].text = res.readAscii();
            friendInfoTexts[1].text = res.readString();
            friendInfoPanel.SetActive(true);
        });
    }

    public void showRechargeScene(bool toOpen)
    {
        showExChangeScene(toOpen);
    }

    /// <summary>
    /// Both recharge and exchange open the same panel and hide the loading screen.
    /// </summary>
    public void showExChangeScene(bool toOpen)
    {
        rechargePanel.SetActive(toOpen);
        loadingScene.SetActive(false);
    }

    public void _showRefineDialog(bool show)
    {
        refinePanel.SetActive(show);
    }

    public void openSettingPanel()
    {
        settingPanel.SetActive(true);
    }

    public void openWebview(string url, bool inApp)
    {
        Application.OpenURL(url);
    }

    public void showIQuay(bool show)
    {
        iQuayPanel.SetActive(show);
    }

    public void showDapTrung(bool show)
    {
        dapTrungPanel.SetActive(show);
    }

    public void showTaiXiu(bool show)
    {
        taiXiuPanel.SetActive(show);
    }

    public void playBgSound()
    {
        if (mute)
        {
            bgSound.Stop();
        }
        else if (!bgSound.isPlaying)
        {
            bgSound.Play();
        }
    }

    public void playRandomBgSound()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
        // can come up. An empty bgClips array gives Range(0, 0) = 0 and then throws on the index.
        bgSound.clip = bgClips[UnityEngine.Random.Range(0, bgClips.Length)];
    }

    public void stopSoundBg()
    {
        bgSound.Stop();
    }

    public void playSound(string name)
    {
        if (mute)
        {
            return;
        }
        // Clips are matched by asset name. With no match, the clip becomes null.
        effectSound.clip = Array.Find(effectClips, c => c.name == name);
        effectSound.Play();
    }

    public void flyCoins(string type, int count, Vector2 from, Vector2 to, float delay, float space, Action onComplete)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject coin = new GameObject(type);
            coin.AddComponent<Image>().sprite = coinSprite;
            // Adding the Image gave the coin a RectTransform, which is why this lookup finds one.
            RectTransform rect = coin.GetComponent<RectTransform>();
            rect.SetParent(coinPanel);
            // The position is set after parenting, so it is relative to coinPanel.
            rect.anchoredPosition = from;
            bool last = i == count - 1;
            // Durations grow by space for each coin: with delay 0 and space 0.1, three coins take
            // 0.5, 0.6 and 0.7 s. This makes the last coin the last to land when space is not
            // negative, which is why only it calls onComplete. A count of 0 creates no coins and
            // never calls onComplete.
            DOTween.To(() => rect.anchoredPosition, x => rect.anchoredPosition = x, to, 0.5f + delay + space * i).SetEase(Ease.OutCirc).OnComplete(() =>
            {
                Destroy(coin);
                if (last && onComplete != null)
                {
                    onComplete();
                }
            });
        }
    }

    public void delCoins(string type)
    {
        // Destroy takes effect at the end of the frame, so removing children while looping over
        // them does not disturb the loop. A null type removes every coin.
        foreach (Transform coin in coinPanel)
        {
            if (type == null || coin.name == type)
            {
                Destroy(coin.gameObject);
            }
        }
    }
}
