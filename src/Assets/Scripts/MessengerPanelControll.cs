/*
 * Switches the messenger between its modes and routes each button to MessengerPanelClone and
 * GetinfoSocketMess. typeMess selects the mode: 0 is the inbox, where the dropdown picks system
 * (0) or personal (1) messages, 1 is sent messages, and 2 is writing a new message with friend
 * search. The mode buttons reset the detail labels and the visible controls, and the paging and
 * delete calls branch on typeMess and Drop.value. Deleting runs in order: buttonDelete(true) finds
 * the per-row delete helper and enters delete mode, showPopupDeleteMessenger counts the picks and
 * opens a confirmation, and AcceptDelete passes the picked ids to messClone.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MessengerPanelControll : MonoBehaviour
{
    public Image                  imageIB;
    public Image                  imageSended;
    public Image                  imageNew;
    public Image                  iconDeleteAllButton;
    public Image                  iconCheckMartDropDown;
    public Text                   textContent;
    public Text                   textLabelSend;
    public Text                   nameUser;
    public Text                   timeSend;
    public Text                   labelDropdow;
    public InputField             textContentsSend;
    public InputField             searchFriendMess;
    public GameObject             SearchFriend;
    public GameObject             DeleteMess;
    public GameObject             ButtonSearch;
    public GameObject             FilterMess;
    public GameObject             ButtonDeleteAll;
    public GameObject             DeleteAllMess;
    public GameObject             DeleteBack;
    public GameObject             PopupMessenger;
    public GameObject             BlackPanel;
    public MessengerSetPerButtonDelete SetPerPanel;
    public GetinfoSocketMess      getinfo;
    public MessengerPanelClone    messClone;
    public int                    typeMess;
    /// <summary>
    /// Also read by the clone's next-page builders, so that rows appended in delete mode get the
    /// delete layout.
    /// </summary>
    public bool                   messDeleteMode;
    public Dropdown               Drop;
    public Text                   textPopup;
    /// <summary>
    /// When true, the next PickDeleteAllMess selects every row; each call flips it.
    /// </summary>
    public bool                   deleteall = true;

    private void Awake()
    {    
    }

    private void Start()
    {
        // Sets the inbox layout, which leaves the dropdown on 0, and then loads page 1 of system
        // messages to match it.
        StartCoroutine(LoadingControl.instance._start());
        buttonInbox();
        messClone.StartInboxPanel();
    }

    //Hàm xử lý nextpage
    public void NextPageControll()
    {
        // The conditions exclude each other, so at most one branch runs; other typeMess or
        // dropdown values do nothing.
        if (typeMess == 0  && Drop.value == 1) NextPageMessIB();
        if (typeMess == 0  && Drop.value == 0) NextPageMessIBSystem();
        if (typeMess == 1) NextPageMessSended();
        if (typeMess == 2) NextPageFriend();
    }

    //NextPage danh sách bạn bè
    public void NextPageFriend()
    {
        // A cursor below 1 means there is no further page; the clone stores it from
        // getinfo.nextPage after each load.
        if (messClone.nextPage < 1)
        {
            App.trace("Hết Dữ Liệu");
            return;
        }

        LoadingControl.instance.loadingScene.SetActive(true);
        // The request is sent first and the append is scheduled next; the append's 0.2 s delay is
        // the only gap between them.
        getinfo.CallSearchFriend(searchFriendMess.text, messClone.nextPage);
        messClone.NextSearchFriendPage();
    }

    //NextPage danh sách tin nhắn đã gửi 
    public void NextPageMessSended()
    {
        if (messClone.nextPageMessSended < 1)
        {
            App.trace("Hết Dữ Liệu");
            return;
        }

        LoadingControl.instance.loadingScene.SetActive(true);
        getinfo.CallSendedMessenger(messClone.nextPageMessSended);
        messClone.NextMessSendedPage();
    }

    //NextPage tin nhắn cá nhân
    public void NextPageMessIB()
    {
        if (messClone.nextPageMessIB < 1)
        {
            App.trace("Hết Dữ Liệu");
            return;
        }

        LoadingControl.instance.loadingScene.SetActive(true);
        getinfo.CallIbMessenger(messClone.nextPageMessIB);
        messClone.NextMessIBPage();
    }

    public void NextPageMessIBSystem()
    {
        if (messClone.nextPageMessIBSystem < 1)
        {
            App.trace("Hết Dữ Liệu");
            return;
        }

        LoadingControl.instance.loadingScene.SetActive(true);
        getinfo.CallSysTemMessenger(messClone.nextPageMessIBSystem);
        messClone.NextMessIBSystemPage();
    }


    //Nút tin nhắn hệ thống và cá nhân
    public void buttonInbox()
    {
        // Sets only the layout and loads nothing. The caller loads the list, and the overlay shown
        // at the end stays until SetIntantiate hides it.
        imageIB.enabled       = true;
        imageNew.enabled      = false;
        imageSended.enabled   = false;
        textContent.text      = string.Empty;
        nameUser.text         = string.Empty;
        timeSend.text         = string.Empty;
        searchFriendMess.text = string.Empty;
        // Inbox and sent mode use different labels for the sender or recipient field.
        textLabelSend.text    = "Người Gửi:";
        SearchFriend.active      = false;
        ButtonSearch.active      = false;
        DeleteMess.active        = true;
        FilterMess.SetActive(true);
        ButtonDeleteAll.SetActive(false);
        DeleteBack.SetActive(false);
        Drop.interactable = true;
        // Sets the inbox back to the system filter and clears the row selection key.
        Drop.value        = 0;
        typeMess          = 0;
        messDeleteMode    = false;
        messClone.holdActiveButton = string.Empty;
        iconCheckMartDropDown.enabled = true;
        labelDropdow.text = "Hệ thống";
        LoadingControl.instance.loadingScene.SetActive(true);
    }

    //Nút Tin nhắn đã gửi
    public void buttonSended()
    {
        imageIB.enabled       = false;
        imageNew.enabled      = false;
        imageSended.enabled   = true;
        textContent.text      = string.Empty;
        nameUser.text         = string.Empty;
        timeSend.text         = string.Empty;
        searchFriendMess.text = string.Empty;
        textLabelSend.text    = "Người Nhận:";
        SearchFriend.active      = false;
        ButtonSearch.active      = false;
        DeleteMess.active        = true;
        FilterMess.SetActive(true);
        ButtonDeleteAll.SetActive(false);
        DeleteBack.SetActive(false);
        Drop.value        = 0;
        // The dropdown is locked at 0 in sent mode, because FilterMess acts only when typeMess is
        // 0.
        Drop.interactable = false;
        typeMess          = 1;
        messDeleteMode    = false;
        messClone.holdActiveButton = string.Empty;
        iconCheckMartDropDown.enabled = false;
        labelDropdow.text = "Tất cả";
        LoadingControl.instance.loadingScene.SetActive(true);
    }

    //Nút gửi mới
    public void buttonNew()
    {
        imageIB.enabled       = false;
        imageNew.enabled      = true;
        imageSended.enabled   = false;
        textContent.text      = string.Empty;
        nameUser.text         = string.Empty;
        timeSend.text         = string.Empty;
        searchFriendMess.text = string.Empty;
        textLabelSend.text    = "Người Nhận:";
        SearchFriend.active      = true;
        ButtonSearch.active      = true;
        DeleteMess.active        = false;
        FilterMess.SetActive(false);
        ButtonDeleteAll.SetActive(false);
        DeleteBack.SetActive(false);
        // Empties the list at once. No overlay is shown, because nothing is requested until a
        // search runs.
        messClone.Clear();
        typeMess = 2;
        Drop.value  = 0;
        messClone.holdActiveButton = string.Empty;
        messDeleteMode = false;
    }

    //Nút xóa thư
    public void buttonDelete(bool delete)
    {
        // The helper under the object tagged "MessClone" is looked up again on each call.
        // PickDeleteAllMess reuses this reference, so it relies on buttonDelete having run or on
        // an Inspector value.
        SetPerPanel = GameObject.FindGameObjectWithTag("MessClone").GetComponentInChildren<MessengerSetPerButtonDelete>();
        if (delete)
        {
            iconDeleteAllButton.enabled = false;
            messDeleteMode              = true;
            SetPerPanel.StartDeleteButton(false);
            FilterMess.SetActive(false);
            DeleteMess.SetActive(false);
            ButtonDeleteAll.SetActive(true);
            DeleteBack.SetActive(true);
            messClone.holdActiveButton    = string.Empty;
            textContent.text      = string.Empty;
            timeSend.text         = string.Empty;
            nameUser.text         = string.Empty;
        }
        else
        {
            messDeleteMode = false;
            FilterMess.SetActive(true);
            DeleteMess.SetActive(true);
            ButtonDeleteAll.SetActive(false);
            DeleteBack.SetActive(false);
            messClone.holdActiveButton    = string.Empty;
            textContent.text      = string.Empty;
            timeSend.text         = string.Empty;
            nameUser.text         = string.Empty;
        }
    }

    //Function trong panel xóa 
    public void PickDeleteAllMess()
    {
        // The first call selects every row with StartDeleteButton(true), and the next call cancels
        // with CancelPickDeleteAll; the icon follows the flag. In mode 2, only the icon and the
        // flag change.
        if (deleteall)
        {
            iconDeleteAllButton.enabled = true;
            if (typeMess == 1)
            {
                SetPerPanel.StartDeleteButton(true);
            }

            // Both operands need typeMess 0, so this is the inbox with either filter.
            if (typeMess == 0 && Drop.value == 0 || typeMess == 0 && Drop.value == 1)
            {
                SetPerPanel.StartDeleteButton(true);
            }

            deleteall = false;
        }
        else
        {
            iconDeleteAllButton.enabled = false;
            if (typeMess == 1) SetPerPanel.CancelPickDeleteAll();

            if (typeMess == 0 && Drop.value == 0 || typeMess == 0 && Drop.value == 1) SetPerPanel.CancelPickDeleteAll();
            deleteall = true;
        }
    }

    //Show popup cảnh báo delete
    public void showPopupDeleteMessenger(bool toOpen)
    {
        SetPerPanel = GameObject.FindGameObjectWithTag("MessClone").GetComponentInChildren<MessengerSetPerButtonDelete>();
        RectTransform rtf = PopupMessenger.GetComponent<RectTransform>();
        if (!toOpen)
        {
            BlackPanel.SetActive(false);
            // Closing slides the popup to y 960 over 0.35 s. The count is reset and the popup
            // deactivated only when the tween ends, so the popup stays visible while it moves.
            DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, 960), 0.35f).OnComplete(delegate
            {
                SetPerPanel.count = 0;
                PopupMessenger.SetActive(false);
            });
            return;
        }

        if (typeMess == 1)
        {
            // TotalPickedDelete fills count. With zero picks, the code shows an error, reloads the
            // current list and leaves delete mode instead of opening the popup.
            SetPerPanel.TotalPickedDelete();
            if (SetPerPanel.count == 0)
            {
                App.showErr("Không có thư nào được chọn để xóa, bạn hãy chọn thư để xóa !!!");
                messClone.StartSendedMess();
                messDeleteMode = false;
                FilterMess.SetActive(true);
                DeleteMess.SetActive(true);
                ButtonDeleteAll.SetActive(false);
                DeleteBack.SetActive(false);
            }
            else
            {
                // The popup starts off-screen at y 960 and slides to -500; its question text is
                // filled in with the count when the slide finishes.
                rtf.anchoredPosition = new Vector2(0, 960);
                BlackPanel.SetActive(true);
                PopupMessenger.SetActive(true);
                DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, -500), 0.35f).OnComplete(delegate
                {
                    textPopup.text = "Bạn có chắc chắn muốn xóa " + SetPerPanel.count + " thư không ? ";
                });
            }
        }

        if (typeMess == 0 && Drop.value == 0 || typeMess == 0 && Drop.value == 1)
        {
            SetPerPanel.TotalPickedDelete();
            if (SetPerPanel.count == 0)
            {
                App.showErr("Không có thư nào được chọn để xóa,bạn hãy chọn thư để xóa !!!");
                if (Drop.value == 0)
                {
                    messClone.StartInboxPanel();
                    messDeleteMode = false;
                    FilterMess.SetActive(true);
                    DeleteMess.SetActive(true);
                    ButtonDeleteAll.SetActive(false);
                    DeleteBack.SetActive(false);
                }
                else
                {
                    messClone.StartInboxPanelPersonal();
                    messDeleteMode = false;
                    FilterMess.SetActive(true);
                    DeleteMess.SetActive(true);
                    ButtonDeleteAll.SetActive(false);
                    DeleteBack.SetActive(false);
                }
            }
            else
            {
                rtf.anchoredPosition = new Vector2(0, 960);
                BlackPanel.SetActive(true);
                PopupMessenger.SetActive(true);
                DOTween.To(() => rtf.anchoredPosition, x => rtf.anchoredPosition = x, new Vector2(0, -500), 0.35f).OnComplete(delegate
                {
                    textPopup.text = "Bạn có chắc chắn muốn xóa " + SetPerPanel.count + " thư không ? ";
                });
            }
        }
    }

    //Xóa tin nhắn trong popup
    public void AcceptDelete()
    {
        SetPerPanel = GameObject.FindGameObjectWithTag("MessClone").GetComponentInChildren<MessengerSetPerButtonDelete>();
        // Both branches make the same call, so the sent list and either inbox filter delete the
        // picked ids; mode 2 does nothing.
        if (typeMess == 1) messClone.DeletePerMessenger(SetPerPanel.count, SetPerPanel.pmid);
        if (typeMess == 0 && Drop.value == 0 || typeMess == 0 && Drop.value == 1)
            messClone.DeletePerMessenger(SetPerPanel.count, SetPerPanel.pmid);
    }

    //Hàm Gửi Tin nhắn
    public void sendMessenger()
    {
        string messengerContent = textContentsSend.text;
        string nameSend         = nameUser.text;
        App.trace("NAME :" + nameSend + "|| CONTENT :" + messengerContent);
        // Both the recipient taken from nameUser and the content must be non-empty before anything
        // is sent.
        if (messengerContent == string.Empty || nameSend == string.Empty)
        {
            App.showErr("Bạn chưa nhập tên người gửi hoặc nội dung gửi !!!");
            return;
        }

        getinfo.SendMessenger(messengerContent, nameSend);
        textContentsSend.text = string.Empty;
        // Only the sent view is refreshed: page 1 is requested, and SetClone rebuilds the rows
        // 0.25 s later.
        if (typeMess == 1)
        {
            getinfo.CallSendedMessenger(1);
            messClone.SetClone();
        }
    }

    //Hàm Tìm kiếm bạn bè
    public void SearchFriendMess()
    {
        LoadingControl.instance.loadingScene.SetActive(true);
        // The search needs non-empty text. It asks for page 1, and SetCloneFriend builds the rows
        // 0.2 s later.
        if (searchFriendMess.text == string.Empty)
        {
            App.showErr("Bạn chưa nhập tên cần tìm !!!");
            return;
        }

        getinfo.CallSearchFriend(searchFriendMess.text, 1);
        messClone.SetCloneFriend();
    }
}
