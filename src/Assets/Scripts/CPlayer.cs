/*
 * Static state of the signed-in player, shared across scenes. LoadingControl fills it from the
 * login reply and rewrites the two balances on each balance push, then raises changed with "chip"
 * and then "man".
 */
using System;

public static class CPlayer
{
    public static long id;
    public static string nickName, fullName = "", avatar = "0", phoneNumber = "", logType = "", hotline = "", shouldShowRefine = "0";
    public static long chipBalance, manBalance;
    public static int unread;
    public static string currPath = "", currPass = "";
    public static string gameName, gameNameFull, preScene, friendNicName, betAmtOfTableToGo, baiDep;
    public static long friendId;
    public static int tableMaxBet;
    public static bool hidePayment, needRetryToLoadPhone, erroShowing, lobbyBtnBackIsPressed, fakeAva, baidepActive;
    /// <summary>
    /// Subscribers receive the name of the balance that changed: "chip" or "man".
    /// </summary>
    public static Action<string> changed;
    /// <summary>
    /// LoadingControl.getStatus picks a line by player id modulo the array length, so id 20 gets
    /// index 2.
    /// </summary>
    public static string[] defaultStatus =
    {
        "Nó đang đến, cái lạnh của mùa đông...",
        "Vừa đổi thưởng 50k rồi ae...",
        "Cao thủ Mậu Binh đây, solo đê",
        "Solo TLMN 10K pm nhé",
        "Đang rảnh quẩy Xóc đĩa đi ae ơi",
        "Mình là girl, nhường mình Phỏm nha :v",
        "Vừa chơi được iQuay được 50k nè. Ahhii",
        "Đập trúng cái hũ 20k. Hên v~ lúa",
        "Thắng lớn slot rồi ae ơi =))"
    };
}
