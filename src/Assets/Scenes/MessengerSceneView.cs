/*
 * Builds the messenger canvas: a Mess object tagged Mess that carries MessengerPanelControll and a
 * GetinfoSocketMess, and a MessList child tagged MessClone that carries MessengerPanelClone and
 * MessengerSetPerButtonDelete. Several widgets are stored in both the control and the clone
 * through chained assignment, so both hold the same objects. Tab buttons call the control first
 * and then the clone. Template entries for messages and friends are built under Templates for the
 * clone to use, and the back button hands openLobby to LoadingControl.instance to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MessengerSceneView
{
    public static void build()
    {
        Transform root = ViewKit.node("MessengerCanvas", null).transform;
        GameObject mess = ViewKit.node("Mess", root);
        mess.tag = "Mess";
        Transform t = mess.transform;
        MessengerPanelControll c = mess.AddComponent<MessengerPanelControll>();
        c.getinfo = mess.AddComponent<GetinfoSocketMess>();
        GameObject list = ViewKit.node("MessList", t);
        list.tag = "MessClone";
        MessengerPanelClone clone = c.messClone = list.AddComponent<MessengerPanelClone>();
        c.SetPerPanel = list.AddComponent<MessengerSetPerButtonDelete>();
        // The delete helper gets the same GetinfoSocketMess instance as the control.
        c.SetPerPanel.getinfo = c.getinfo;

        // Each tab's click runs the control method and then the clone method; BtnNew has no clone
        // step. The returned Active image is stored as that tab's image.
        c.imageIB = tab("BtnInbox", t, c.buttonInbox, clone.StartInboxPanel);
        c.imageSended = tab("BtnSended", t, c.buttonSended, clone.StartSendedMess);
        c.imageNew = tab("BtnNew", t, c.buttonNew, null);

        c.FilterMess = ViewKit.node("Filter", t);
        c.Drop = clone.Drop = ViewKit.dropdown("Drop", c.FilterMess.transform);
        // Option 0 is Hệ thống and option 1 is Cá nhân; any change reruns FilterMess, which
        // ignores the new value.
        c.Drop.AddOptions(new List<string> { "Hệ thống", "Cá nhân" });
        c.Drop.onValueChanged.AddPersistentListener(v => clone.FilterMess());
        c.labelDropdow = c.Drop.captionText;
        c.iconCheckMartDropDown = ViewKit.image("IconCheck", c.FilterMess.transform);

        c.DeleteMess = ViewKit.button("BtnDelete", t, () => c.buttonDelete(true)).gameObject;
        c.ButtonDeleteAll = ViewKit.node("DeleteAll", t, false);
        Button pickAll = ViewKit.button("BtnPickAll", c.ButtonDeleteAll.transform, c.PickDeleteAllMess);
        c.iconDeleteAllButton = ViewKit.image("IconCheck", pickAll.transform);
        // Confirming a delete only opens the popup; the delete itself runs from BtnAccept below.
        ViewKit.button("BtnConfirm", c.ButtonDeleteAll.transform, () => c.showPopupDeleteMessenger(true));
        c.DeleteBack = ViewKit.button("BtnDeleteBack", t, () => c.buttonDelete(false)).gameObject;

        c.textLabelSend = ViewKit.text("LabelSend", t);
        c.nameUser = clone.nameSend = ViewKit.text("Name", t);
        c.timeSend = clone.timeSend = ViewKit.text("Time", t);
        c.textContent = clone.textSend = ViewKit.text("Content", t);
        // The content text gets a Button but no listener here.
        c.textContent.gameObject.AddComponent<Button>();

        c.SearchFriend = ViewKit.node("SearchFriend", t, false);
        c.searchFriendMess = ViewKit.input("SearchInput", c.SearchFriend.transform);
        c.ButtonSearch = ViewKit.button("BtnSearch", t, c.SearchFriendMess).gameObject;
        c.textContentsSend = ViewKit.input("ContentSend", t);
        ViewKit.button("BtnSend", t, c.sendMessenger);
        ViewKit.button("BtnNext", t, c.NextPageControll);
        // The coroutine runs on LoadingControl.instance, not on an object of this canvas.
        ViewKit.button("BtnBack", t, () => LoadingControl.instance.StartCoroutine(openLobby()));

        c.BlackPanel = ViewKit.node("BlackPanel", t, false);
        c.PopupMessenger = ViewKit.node("PopupMessenger", t, false);
        Transform popup = c.PopupMessenger.transform;
        c.textPopup = ViewKit.text("TextPopup", popup);
        Button accept = ViewKit.button("BtnAccept", popup, c.AcceptDelete);
        // Accept runs AcceptDelete, then hides the popup, then leaves delete mode, in the order
        // the listeners were added.
        accept.onClick.AddPersistentListener(() => c.showPopupDeleteMessenger(false));
        accept.onClick.AddPersistentListener(() => c.buttonDelete(false));
        ViewKit.button("BtnClose", popup, () => c.showPopupDeleteMessenger(false));

        Transform templates = ViewKit.node("Templates", t, false).transform;
        Button entry = ViewKit.button("Messenger", templates);
        // The lambdas read entry.name and friend.name when clicked, not when built.
        entry.onClick.AddPersistentListener(() => clone.ClickShowTextValue(entry.name));
        ViewKit.text("Name", entry.transform);
        ViewKit.text("Time", entry.transform);
        ViewKit.button("BtnRead", entry.transform, () => clone.ClickShowTextValue(entry.name));
        ViewKit.toggle("Pick", entry.transform);
        clone.cloneMess = entry.gameObject;
        Button friend = ViewKit.button("Friend", templates);
        friend.onClick.AddPersistentListener(() => clone.ClickPickNameSend(friend.name));
        ViewKit.text("Name", friend.transform);
        ViewKit.image("Frame", friend.transform);
        ViewKit.image("Avatar", friend.transform);
        clone.searchFriendMess = friend.gameObject;
    }

    /// <summary>
    /// Shows the black cover, records MessengerScene as preScene and loads the lobby; half a second
    /// later it shows the mini game panel.
    /// </summary>
    static IEnumerator openLobby()
    {
        LoadingControl.instance.blackkkkkk.SetActive(true);
        CPlayer.preScene = "MessengerScene";
        SceneManager.LoadScene("LobbyScene");
        yield return new WaitForSeconds(0.5f);
        LoadingControl.instance.miniGamePanel.SetActive(true);
    }

    /// <summary>
    /// Builds a tab button whose click calls first and then, when given, second, and returns its
    /// Active child image.
    /// </summary>
    static Image tab(string name, Transform parent, UnityAction first, UnityAction second)
    {
        Button button = ViewKit.button(name, parent, first);
        if (second != null)
        {
            button.onClick.AddPersistentListener(second);
        }
        return ViewKit.image("Active", button.transform);
    }
}
