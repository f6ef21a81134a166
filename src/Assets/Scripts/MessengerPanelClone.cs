/*
 * Builds and pages the rows of the messenger list under this object from the arrays that
 * GetinfoSocketMess fills. Each action first asks getinfo for a page. After fixed Invoke delays it
 * clears the children in SetClone and rebuilds them in SetIntantiate or
 * SetInstantiateSearchFriend, which read getinfo.count, times, targetName and the other arrays as
 * they are at that moment. Per-list cursors keep getinfo.nextPage after each load;
 * MessengerPanelControll checks them before asking for more, and the matching
 * SetInstantiate…NextPage appends rows from index cursor - 1. Rows are named with their array
 * index, and the click handlers parse that number back to read the detail.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessengerPanelClone : MonoBehaviour
{
    public GameObject             cloneMess;
    public GameObject             cloneMessAll;
    public GameObject             searchFriendMess;
    public GetinfoSocketMess      getinfo;
    public MessengerPanelControll messControll;
    public MessengerSetPerButtonDelete messDelete;
    public Text                   textSend;
    public Text                   nameSend;
    public Text                   timeSend;
    public Dropdown               Drop;
    public Sprite                 checkDelete;
    public int                    count;
    public GameObject             panelFriend;
    /// <summary>
    /// Page cursor for the friend search; a value below 1 makes NextPageFriend stop without a
    /// request.
    /// </summary>
    public short                  nextPage;
    /// <summary>
    /// Cursors for the sent, personal and system lists, filled from getinfo.nextPage and checked
    /// against 1 by the matching NextPage methods.
    /// </summary>
    public short                  nextPageMessSended;
    public short                  nextPageMessIB;
    public short                  nextPageMessIBSystem;
    public short                  nextPageMessIBPersonal;
    public string                 holdActiveButton;

    private void Awake()
    {
        // Both components come from the object tagged "Mess" and replace any Inspector values, so
        // that object must exist when this component wakes.
        getinfo      = GameObject.FindGameObjectWithTag("Mess").GetComponent<GetinfoSocketMess>();
        messControll = GameObject.FindGameObjectWithTag("Mess").GetComponent<MessengerPanelControll>();
    }

    public void Clear()
    {
        // Walks from the last child down; Destroy only takes effect at the end of the frame, so
        // every child is still present while the loop runs.
        for (var i = gameObject.transform.childCount - 1; i >= 0; i--) Destroy(transform.GetChild(i).gameObject);
    }

    //Bấm nút tin nhắn đã gửi
    public void StartSendedMess()
    {
        Clear();
        // Clear runs now and Set runs 0.4 s later. Set waits 0.1 s before SetClone, which builds
        // the rows 0.25 s after that, so the sent list appears about 0.75 s after the click.
        Invoke("Set", 0.4f);
    }

    public void Set()
    {
        // Requests page 1 of sent messages; the rows are built later from whatever getinfo holds
        // when SetIntantiate runs.
        getinfo.CallSendedMessenger(1);
        Invoke("SetClone", 0.1f);
    }

    //Mở scene gọi tin nháy hệ thống
    public void StartInboxPanel()
    {
        // Runs from MessengerPanelControll.Start and loads page 1 of system messages; the rows are
        // built 0.5 + 0.25 s later.
        getinfo.CallSysTemMessenger(1);
        Invoke("SetClone", 0.5f);
    }

    //Button cá nhân
    public void StartInboxPanelPersonal()
    {
        getinfo.CallIbMessenger(1);
        Invoke("SetClone", 0.1f);
    }

    public void FilterMess()
    {
        // Acts only in inbox mode (typeMess 0): dropdown value 0 loads system messages and 1 loads
        // personal ones. Any other mode or value does nothing.
        if (Drop.value == 0 && messControll.typeMess == 0)
        {
            LoadingControl.instance.loadingScene.SetActive(true);
            // Empties the open message detail so no message from the previous filter stays shown.
            holdActiveButton          = string.Empty;
            messControll.textContent.text = string.Empty;
            messControll.timeSend.text    = string.Empty;
            messControll.nameUser.text    = string.Empty;
            getinfo.CallSysTemMessenger(1);
            Invoke("SetClone", 0.2f);
        }

        if (Drop.value == 1 && messControll.typeMess == 0)
        {
            LoadingControl.instance.loadingScene.SetActive(true);
            holdActiveButton          = string.Empty;
            messControll.textContent.text = string.Empty;
            messControll.timeSend.text    = string.Empty;
            messControll.nameUser.text    = string.Empty;
            getinfo.CallIbMessenger(1);
            Invoke("SetClone", 0.2f);
        }
    }


    //Xóa bỏ các session trong scene
    public void SetClone()
    {
        for (var i = gameObject.transform.childCount - 1; i >= 0; i--) Destroy(transform.GetChild(i).gameObject);
        // The 0.25 s delay lets the destroyed rows disappear first and gives the pending request
        // time to refresh getinfo.
        Invoke("SetIntantiate", 0.25f);
    }


    public void NewMesssenger()
    {
        for (var i = gameObject.transform.childCount - 1; i >= 0; i--) Destroy(transform.GetChild(i).gameObject);
    }

    //Thể hiện thư
    public void SetIntantiate()
    {
        // Hides the loading overlay that buttonInbox, FilterMess or the next-page calls showed.
        LoadingControl.instance.loadingScene.SetActive(false);
        // Saves the next page into the cursor of the active list: typeMess 1 is the sent list, and
        // typeMess 0 with dropdown 1 or 0 is the personal or system list. With typeMess 2, no
        // cursor changes.
        if (messControll.typeMess == 1) nextPageMessSended     = (short) getinfo.nextPage;
        if (Drop.value            == 1 && messControll.typeMess == 0) nextPageMessIB = (short) getinfo.nextPage;
        if (Drop.value            == 0 && messControll.typeMess == 0) nextPageMessIBSystem = (short) getinfo.nextPage;
        for (var i = 0; i < getinfo.count; i++)
        {
            var           dateInvent = getinfo.times[i];
            var           date       = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // times hold milliseconds since the Unix epoch in UTC. For example, 86400000 gives
            // 1970-01-02 00:00:00 UTC, which is then shifted to the device's local zone.
            var           datetime   = date.AddMilliseconds(dateInvent).ToLocalTime();
            const string  format     = " HH:mm:ss  dd-MM-yyyy";
            // The <i> and <b> tags are Unity rich-text markup, so the row labels need rich text
            // enabled to show them as styling.
            string        time       = "<i>" + datetime.ToString(format, CultureInfo.InvariantCulture) + "</i>";
            GameObject    AllScene   = Instantiate(cloneMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf        = AllScene.GetComponent<RectTransform>();
            // SetParent keeps the world position by default, which can change the local scale
            // under a scaled canvas, so the scale is set back to one afterwards.
            AllScene.transform.SetParent(gameObject.transform);
            // Text index 0 is the name label and index 1 is the time label, following the order of
            // the prefab's hierarchy.
            AllScene.GetComponentsInChildren<Text>()[0].text = "<b>" + getinfo.targetName[i] + "</b>";
            AllScene.GetComponentsInChildren<Text>()[1].text = time;
            rtf.localScale = Vector3.one;
            // The index in this name is the number ClickShowTextValue reads back to find the
            // message.
            AllScene.name  = "Messenger " + i;
        }
    }

    public void NextMessIBPage()
    {
        // Runs right after the controller has requested the next page; the 0.2 s delay gives
        // getinfo time to hold the new entries.
        Invoke("SetInstantiateMessIBNextPage", 0.2f);
    }

    public void SetInstantiateMessIBNextPage()
    {
        LoadingControl.instance.loadingScene.SetActive(false);
        // Appends without clearing, from cursor - 1 up to getinfo.count - 1. For example, with
        // nextPageMessIB = 21 and count = 40, rows 20 to 39 are added after the existing ones.
        for (var i = nextPageMessIB - 1; i < getinfo.count; i++)
        {
            var           dateInvent = getinfo.times[i];
            var           date       = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var           datetime   = date.AddMilliseconds(dateInvent).ToLocalTime();
            const string  format     = " HH:mm:ss  dd-MM-yyyy";
            string        time       = "<i>" + datetime.ToString(format, CultureInfo.InvariantCulture) + "</i>";
            GameObject    AllScene   = Instantiate(cloneMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf        = AllScene.GetComponent<RectTransform>();
            AllScene.transform.SetParent(gameObject.transform);
            AllScene.GetComponentsInChildren<Text>()[0].text = "<b>" + getinfo.targetName[i] + "</b>";
            AllScene.GetComponentsInChildren<Text>()[1].text = time;
            // In delete mode the new rows match the rows already shown: the second Button is
            // hidden and the Toggle starts unchecked.
            if (messControll.messDeleteMode)
            {
                AllScene.GetComponentsInChildren<Button>()[1].gameObject.SetActive(false);
                AllScene.GetComponentInChildren<Toggle>().isOn = false;
            }

            rtf.localScale = Vector3.one;
            AllScene.name  = "Messenger " + i;
        }

        // The cursor is updated only after the loop, so the loop starts from the previous value.
        nextPageMessIB = (short) getinfo.nextPage;
    }

    public void NextMessIBSystemPage()
    {
        Invoke("SetInstantiateMessIBSystemNextPage", 0.2f);
    }

    public void SetInstantiateMessIBSystemNextPage()
    {
        LoadingControl.instance.loadingScene.SetActive(false);
        // Uses the same append rule as the personal list, with nextPageMessIBSystem as the start.
        for (var i = nextPageMessIBSystem - 1; i < getinfo.count; i++)
        {
            var           dateInvent = getinfo.times[i];
            var           date       = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var           datetime   = date.AddMilliseconds(dateInvent).ToLocalTime();
            const string  format     = " HH:mm:ss  dd-MM-yyyy";
            string        time       = "<i>" + datetime.ToString(format, CultureInfo.InvariantCulture) + "</i>";
            GameObject    AllScene   = Instantiate(cloneMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf        = AllScene.GetComponent<RectTransform>();
            AllScene.transform.SetParent(gameObject.transform);
            AllScene.GetComponentsInChildren<Text>()[0].text = "<b>" + getinfo.targetName[i] + "</b>";
            AllScene.GetComponentsInChildren<Text>()[1].text = time;
            if (messControll.messDeleteMode)
            {
                AllScene.GetComponentsInChildren<Button>()[1].gameObject.SetActive(false);
                AllScene.GetComponentInChildren<Toggle>().isOn = false;
            }

            rtf.localScale = Vector3.one;
            AllScene.name  = "Messenger " + i;
        }

        nextPageMessIBSystem = (short) getinfo.nextPage;
    }

    public void NextMessSendedPage()
    {
        Invoke("SetInstantiateMessSendedNextPage", 0.2f);
    }

    public void SetInstantiateMessSendedNextPage()
    {
        LoadingControl.instance.loadingScene.SetActive(false);
        // Uses the same append rule, starting from nextPageMessSended.
        for (var i = nextPageMessSended - 1; i < getinfo.count; i++)
        {
            var           dateInvent = getinfo.times[i];
            var           date       = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var           datetime   = date.AddMilliseconds(dateInvent).ToLocalTime();
            const string  format     = " HH:mm:ss  dd-MM-yyyy";
            string        time       = "<i>" + datetime.ToString(format, CultureInfo.InvariantCulture) + "</i>";
            GameObject    AllScene   = Instantiate(cloneMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf        = AllScene.GetComponent<RectTransform>();
            AllScene.transform.SetParent(gameObject.transform);
            AllScene.GetComponentsInChildren<Text>()[0].text = "<b>" + getinfo.targetName[i] + "</b>";
            AllScene.GetComponentsInChildren<Text>()[1].text = time;
            if (messControll.messDeleteMode)
            {
                AllScene.GetComponentsInChildren<Button>()[1].gameObject.SetActive(false);
                AllScene.GetComponentInChildren<Toggle>().isOn = false;
            }

            rtf.localScale = Vector3.one;
            AllScene.name  = "Messenger " + i;
        }

        nextPageMessSended = (short) getinfo.nextPage;
    }


    public void ClickShowTextValue(string namebutton)
    {
        // The first run of digits in the row name is the index; for example, "Messenger 7" gives
        // 7. A name without digits makes int.Parse throw a FormatException.
        string Logout = Regex.Match(namebutton, @"\d+").Value;
        int    count  = int.Parse(Logout);
        textSend.text = getinfo.contents[count];
        // The detail view uses a different date layout from the list rows.
        const string format   = "dd/MM/yyyy; HH:mm:ss";
        var          dateInv  = getinfo.times[count];
        var          date     = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var          datetime = date.AddMilliseconds(dateInv).ToLocalTime();
        string       time     = datetime.ToString(format, CultureInfo.InvariantCulture);
        nameSend.text = getinfo.targetName[count];
        timeSend.text = " <" + time + ">";
        // Newlines and tabs become spaces so that splitting on spaces separates every word.
        var s = textSend.text.Replace("\n", " ").Replace("\t", " ");
        if (s.Contains("http"))
        {
            var    link  = s.ToString().Split(' ');
            string str_2 = string.Empty;
            // When several words contain "http", the last one is kept, because each match
            // overwrites str_2.
            for (var k = 0; k < link.Length; k++)
                if (link[k].Contains("http"))
                    str_2 = link[k];
            {
                // Old listeners are removed first so that a click opens only the link of the
                // message shown now.
                textSend.GetComponent<Button>().onClick.RemoveAllListeners();
                textSend.GetComponent<Button>().onClick.AddListener(delegate { Application.OpenURL(str_2); });
            }
        }
        else
        {
            // A message without a link leaves the text with no click action.
            textSend.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    public void DeletePerMessenger(int count, long[] pmid)
    {
        holdActiveButton = string.Empty;
        // After the delete, page 1 is refreshed. The system inbox (typeMess 0, dropdown 0)
        // refreshes with type 4; the other lists pass typeMess, which is 0 for personal and 1 for
        // sent.
        getinfo.DeleteMessenger(messControll.typeMess, count, pmid);
        if (Drop.value == 0 && messControll.typeMess == 0)
        {
            getinfo.CallMessReFesh(4, 1);
        }
        else
        {
            getinfo.CallMessReFesh(messControll.typeMess, 1);
        }

        // The list is rebuilt about 0.45 s later, after SetClone's own delay.
        Invoke("SetClone", 0.2f);
    }
    
    //Tìm kiếm bạn bè
    public void SetCloneFriend()
    {
        for (var i = gameObject.transform.childCount - 1; i >= 0; i--) Destroy(transform.GetChild(i).gameObject);
        Invoke("SetInstantiateSearchFriend", 0.2f);
    }

    public void SetInstantiateSearchFriend()
    {
        LoadingControl.instance.loadingScene.SetActive(false);
        // The cursor is stored before the loop, from the page-1 search result.
        nextPage = (short) getinfo.nextPage;
        for (var i = 0; i < getinfo.count; i++)
        {
            GameObject    AllScene = Instantiate(searchFriendMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf      = AllScene.GetComponent<RectTransform>();
            AllScene.transform.SetParent(gameObject.transform);
            rtf.localScale = Vector3.one;
            AllScene.GetComponentsInChildren<Text>()[0].text = getinfo.nicknames[i];
            var playerid    = getinfo.playerids[i];
            var CED         = getinfo.chipBlances[i];
            var CEDStars    = getinfo.starBlances[i];
            AllScene.GetComponentsInChildren<Button>()[0].onClick.AddListener(delegate
            {
            });
            // The avatar loads in a coroutine into the row's third Image, so the row is already
            // visible while the image arrives.
            StartCoroutine (App.loadImg (AllScene.GetComponentsInChildren<Image>()[2], App.getAvatarLink2(getinfo.avatarSearch[i]+string.Empty, getinfo.avatarIds[i]), false, true));

            AllScene.name = "Friend " + i;
        }
    }

    public void NextSearchFriendPage()
    {
        Invoke("SetInstantiateSearchFriendNextPage", 0.2f);
    }

    public void SetInstantiateSearchFriendNextPage()
    {
        LoadingControl.instance.loadingScene.SetActive(false);
        // Appends from nextPage - 1, in the same way as the message lists.
        for (var i = nextPage - 1; i < getinfo.count; i++)
        {
            GameObject    AllScene = Instantiate(searchFriendMess, Vector2.zero, Quaternion.identity);
            RectTransform rtf      = AllScene.GetComponent<RectTransform>();
            AllScene.transform.SetParent(gameObject.transform);
            rtf.localScale = Vector3.one;
            AllScene.GetComponentsInChildren<Text>()[0].text = getinfo.nicknames[i];
            var playerid    = getinfo.playerids[i];
            var CED         = getinfo.chipBlances[i];
            var CEDStars    = getinfo.starBlances[i];
            AllScene.GetComponentsInChildren<Button>()[0].onClick.AddListener(delegate
            {
            });
            StartCoroutine (App.loadImg (AllScene.GetComponentsInChildren<Image>()[2], App.getAvatarLink2(getinfo.avatarSearch[i]+string.Empty, getinfo.avatarIds[i]), false, true));
            AllScene.name = "Friend " + i;
        }

        nextPage = (short) getinfo.nextPage;
    }
    
    public void ClickPickNameSend (string namebutton)
    {
        string Logout = Regex.Match(namebutton, @"\d+").Value;
        int count = int.Parse(Logout);
        // A row named "Friend 3" puts nicknames[3] into nameSend.
        nameSend.text = getinfo.nicknames [count] ;
    }
}
