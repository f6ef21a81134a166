/*
 * Drives a five-column slot machine screen whose outcomes come from the server through App.ws.
 * Start loads the bet levels, the pot and any free-spin state, fills each column with three random
 * cells and builds twenty pay-line overlays. slotMachineStart sends the bet and chosen lines,
 * stores the returned faces and prizes in shared fields, and starts the columns 0.3 s apart. Each
 * column's tween chain ends in slotMachineChangePivotDeleteSlot, whose fifth-column run shows
 * wins, updates balances and can start the next automatic spin. slotMachineSpinBlock keeps close,
 * mode and bet changes out while a spin runs, and the PlayerPrefs key NewPlayerSlotMachine (0
 * until set) gates a first-visit tutorial. Side panels show history, a glory board and a chat that
 * is polled every ten seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene controller for the slot screen; Inspector references supply the UI, and instance holds the
/// one live copy. Three sprite sets exist per bet level: bet 100 uses the default lists, bet 1000
/// the 1000 lists, and any other bet the 10000 lists. Most methods read slotMachineMoneyBet to
/// choose between them.
/// </summary>
public class SlotMachineControllV2 : MonoBehaviour
{
	/// <summary>
	/// Seconds for the long downward run of a column in slotMachineSpin, which takes its anchored y
	/// to -4000.
	/// </summary>
	private float slotMachineTimeMoveIn = 2f;

	/// <summary>
	/// Seconds for each of the two short bounce steps (to -3990 and back to -4000) that end a
	/// column's spin.
	/// </summary>
	private float slotMachineTimeStopIn = 0.1f;

	private float slotMachineTimeMoveOut = 0.6f;

	/// <summary>
	/// Seconds for the 20-unit upward nudge that opens every column's spin before the long run.
	/// </summary>
	private float slotMachineTimeDelayMoveIn = 0.5f;

	/// <summary>
	/// Wait before winner lines and cell highlights are hidden; also the gap between prize lines in
	/// the one-by-one replay after a spin.
	/// </summary>
	private float slotMachineTimeToHideLineAndIcon = 1f;

	/// <summary>
	/// Bet per line. Starts at 100 and is replaced from slotMachineValueNumberBet by
	/// slotMachineChangeValueBet; total stake is this value times slotMachineTotalLineBet, e.g. 100
	/// × 20 = 2,000.
	/// </summary>
	private int slotMachineMoneyBet = 100;

	/// <summary>
	/// Frame images reskinned by the background swap methods (indices 0–16). Index 9 carries the
	/// Animator that shows the free-spin state, indices 10–16 show face previews, and Start reads
	/// indices 4 and 8 as reference rects.
	/// </summary>
	[Header("SLOT MACHINE BACKGROUND OBJECT")]
	public Image[] slotMachineBgObjectImage;

	public GameObject[] slotMachineLineLeftObject;

	public GameObject[] slotMachineLineRightObject;

	/// <summary>
	/// Tutorial hint objects; they are shown or hidden only while NewPlayerSlotMachine is still 0,
	/// step by step as the first visitor sets bet, lines and spins.
	/// </summary>
	[Header("SLOT MACHINE START NEW USER")]
	public GameObject[] slotMachineNewUserBet;

	public GameObject[] slotMachineNewUserLine;

	public GameObject[] slotMachineNewUserPickLine;

	public GameObject[] slotMachineNewUserClosePickLine;

	public GameObject[] slotMachineNewUserSpin;

	/// <summary>
	/// Container of the columns. Start turns off its HorizontalLayoutGroup so the positions it
	/// writes into the columns are not overridden.
	/// </summary>
	[Header("SLOT MACHINE START WITH 100")]
	public GameObject slotMachinePanelSlot;

	public GameObject[] slotMachinePanle;

	/// <summary>
	/// The five reel columns in left-to-right order. After each spin children 0–2 are the visible
	/// cells; every cell's name holds its face number and its first child is the win highlight.
	/// </summary>
	public GameObject[] slotMachineContentPanel;

	public GameObject slotMachineSlotElement;

	/// <summary>
	/// Twenty pay-line overlays, index 0–19. Each overlay's own position is also the start point of
	/// its drawn line and start circle, so the drawing code reads it before adding children.
	/// </summary>
	public GameObject[] slotMachinePointLine;

	/// <summary>
	/// Highlighted copies of the twenty lines, built by slotMachineDrawLineWinner and shown after a
	/// spin for lines that paid.
	/// </summary>
	public GameObject[] slotMachinePointLineWinner;

	/// <summary>
	/// Twenty line toggles in the pick popup. Their activeSelf is the line selection:
	/// slotMachineStart and the popup close count and list the active ones.
	/// </summary>
	public GameObject[] slotMachineLineBetPopUp;

	/// <summary>
	/// Twenty line markers in the pick popup, restyled when lines are picked. At bet 100 indices
	/// below 10 use the left sprites and the rest the right sprites.
	/// </summary>
	public GameObject[] slotMachineLine;

	/// <summary>
	/// Labels by index: 0 chip balance, 1 pot, 2 bet per line, 3 line count, 4 last win, 5 total
	/// stake, 6 free spins left, 7 play-mode button, 8 big-win amount, 9 pot-win amount, 10
	/// auto-spin button.
	/// </summary>
	public Text[] slotMachineText;

	public InputField slotMachineChatSend;

	/// <summary>
	/// Text components of the history row being filled; reset for every row in
	/// slotMachineShowHistory.
	/// </summary>
	private Text[] elementSlotMachineTextHistory;

	public GameObject slotMachinePopUpPickLine;

	public GameObject slotMachinePopupHistory;

	public GameObject slotMachinePopupValueBet;

	public GameObject slotMachinePopupRules;

	public GameObject slotMachinePopupWinnerBigger;

	public GameObject slotMachinePopupBrokeMoneyBottle;

	public GameObject slotMachinePopupNotify;

	public GameObject slotMachinePopupFail;

	/// <summary>
	/// Dimming panel shown behind every slide-in popup and the win popups, hidden again when they
	/// close.
	/// </summary>
	public GameObject slotMachineBlackPanel;

	public GameObject slotMachineTextEffectWinner;

	public GameObject[] slotMachineGloryPanel;

	public GameObject[] slotMachineChatPanel;

	/// <summary>
	/// One pot label per bet level, filled by slotMachineGetValueBet in the order of
	/// slotMachineValueNumberBet.
	/// </summary>
	public Text[] slotMachineMoneyBottleValueBet;

	/// <summary>
	/// One bet-level caption per level, in the same order as slotMachineValueNumberBet.
	/// </summary>
	public Text[] slotMachineValueBet;

	public Image slotMachineAutoSpinImage;

	public Sprite slotMachineAutoSpinActive;

	public Sprite slotMachineAutoSpinNonActive;

	public Image slotMachinePlayImage;

	public Sprite slotMachinePlayRealImage;

	public Sprite slotMachinePlayTrialImage;

	public GameObject slotMachinePointLineElement;

	public GameObject slotMachinePointCircleElement;

	public GameObject slotMachineHistoryElement;

	public GameObject slotMachineHistoryElementColor;

	public GameObject slotMachineGloryElement;

	public GameObject slotMachineChatElement;

	/// <summary>
	/// Scratch reference to the cell just instantiated while filling a column; no state is kept in
	/// it between calls.
	/// </summary>
	private GameObject slotMachineSlotCloneRow;

	private bool slotMachineAgainSpin;

	/// <summary>
	/// Bet levels received from SLOT_MACHINE.GET_INFO. slotMachineChangeValueBet reads indices 0–2,
	/// so the level popup needs at least three.
	/// </summary>
	private int[] slotMachineValueNumberBet;

	/// <summary>
	/// Prize table from GET_INFO: id, count and display value are read as parallel arrays of the
	/// same length.
	/// </summary>
	private int[] slotMachineSlotPrizeID;

	private int[] slotMachineSlotPrizeNumberID;

	private string[] slotMachineSlotPrizeValue;

	/// <summary>
	/// Fifteen face ids from the last spin reply, 1-based. Column c uses entries 3c to 3c+2;
	/// startRow1–5 subtract 1 to index the sprite lists.
	/// </summary>
	private int[] slotMachineAfterSlotFaceIco;

	/// <summary>
	/// 0-based line index of each prize in the last reply; callers add 1 before passing it to
	/// slotMachineShowLineWinner.
	/// </summary>
	private int[] slotMachineAfterSlotPrizeLine;

	/// <summary>
	/// Face id that paid on the matching prize line; compared with cell names to pick which cells
	/// to highlight.
	/// </summary>
	private int[] slotMachineAfterSlotPrizeFace;

	private int[] slotMachineAfterSlotTotal;

	/// <summary>
	/// Total chips won in the last spin. A value above 0 plays the win count-up, 0 shows the fail
	/// popup.
	/// </summary>
	private int slotMachineAfterTotalChip;

	private int slotMachineAfterTotalFreeSpin;

	/// <summary>
	/// Set true when the spin reply carried faces; slotMachineStartSpin reads it to decide whether
	/// the columns move, then clears it.
	/// </summary>
	private bool slotMachineAceptSpin;

	/// <summary>
	/// Screen-space start for the fireworks coins of the big-win and pot popups.
	/// </summary>
	private Vector2 slotMachineCoinPostVocaloFire;

	/// <summary>
	/// Coin fly start used when a win is added to the balance.
	/// </summary>
	private Vector2 slotMachineCoinPostLine;

	private Vector2 slotMachineCoinEndLine;

	/// <summary>
	/// Free spins left at the current bet. The spin reply overwrites it before the columns stop,
	/// and while above 0 the line set, bet level and play mode are locked.
	/// </summary>
	private int slotMachineTimesSpinFree;

	/// <summary>
	/// 0-based line indices parsed from the server's dash-separated last state, e.g. "0-4-9" gives
	/// [0, 4, 9]; free spins replay exactly these lines.
	/// </summary>
	private int[] lastLineFreeSpin;

	/// <summary>
	/// Pot value shown in slotMachineText[1]; POT_CHANGED pushes animate from it to the new value.
	/// </summary>
	private int slotMachineMoneyBottle;

	/// <summary>
	/// Play mode written as the last byte of SLOT_MACHINE.START. At 0 the balance check and chip
	/// deduction run, auto spin and line picking are allowed; at 1 the notices describe trial play
	/// and those steps are skipped.
	/// </summary>
	private int slotMachinePlayReal;

	/// <summary>
	/// True from the moment a spin is accepted locally until its results are shown, or until a
	/// rejected or unaffordable spin resets it.
	/// </summary>
	private bool slotMachineSpinBlock;

	/// <summary>
	/// Set to 1 by the spin reply when the big-win popup should show; ignored when the pot also
	/// broke.
	/// </summary>
	private int slotMachineWinnerBigger;

	private int slotMachineBrokeMoneyBottle;

	/// <summary>
	/// Balance as displayed, in float so it can be lerped; starts from CPlayer.chipBalance and is
	/// updated by the count-up coroutines.
	/// </summary>
	private float slotMachineUserChipBlance;

	/// <summary>
	/// 1 while a first visitor is in the tutorial; after their first spin's prize replay finishes
	/// the mode is switched to 0.
	/// </summary>
	private int slotMachineNewUser;

	/// <summary>
	/// Auto-spin toggle; when set, the end of every spin waits 2 s and calls slotMachineStart
	/// again.
	/// </summary>
	private bool slotMachineAutoSpinValue;

	/// <summary>
	/// Chosen line indices sent with a paid spin; its length must match slotMachineTotalLineBet.
	/// </summary>
	private int[] slotMachineLineBet;

	private int slotMachineTotalLineBet;

	/// <summary>
	/// One-shot flag set by slotMachineShowLineActivePopUp and cleared by the next
	/// slotMachineShowLineActiveNumberPopUp, so the two must be called in that order.
	/// </summary>
	private bool slotMachineOpenLineActive;

	/// <summary>
	/// Per-level pot values fetched when the bet popup opens, indexed like
	/// slotMachineValueNumberBet.
	/// </summary>
	private int[] slotMachineValueMoneyBottlePopUp;

	/// <summary>
	/// Per-level free spins, forced to 0 when that level's free-spin bet field is 0.
	/// </summary>
	private int[] slotMachineFreeSpin;

	/// <summary>
	/// Per-level last-state strings, parsed into lastLineFreeSpin when that level is chosen.
	/// </summary>
	private string[] slotMachineLastState;

	/// <summary>
	/// Sender ids of the last chat load; entries earlier in a reply are newer than the saved marker
	/// found later in it.
	/// </summary>
	private int[] slotMachineSenderIDChat;

	private string[] slotMachineSenderNameChat;

	private string[] slotMachineContentChat;

	/// <summary>
	/// Sender id of the newest chat line shown; with the content below it forms the marker used to
	/// detect new messages.
	/// </summary>
	private int slotMachineEndLoadIDChat;

	private string slotMachineEndLoadContentChat;

	/// <summary>
	/// Number of newer chat lines found by the last poll; 0 means none or that the marker was not
	/// in the reply.
	/// </summary>
	private int slotMachineLoadMoreChat;

	/// <summary>
	/// Bet-100 frame sprites, consumed by slotMachineChangeBackGround100.
	/// </summary>
	[Header("SLOT MACHINE BACKGROUND 100")]
	public Sprite[] slotMachineBg;

	/// <summary>
	/// Bet-100 face sprites; index = face id − 1. Cell names are derived from this list at every
	/// bet level.
	/// </summary>
	public Sprite[] slotMachineFaceSlot;

	public Sprite slotMachineLineLeftNonActive;

	public Sprite slotMachineLineRightNonActive;

	public Sprite slotMachineLineLeftActive;

	public Sprite slotMachineLineRightActive;

	/// <summary>
	/// Bet-1000 frame sprites; index 2 is the active line marker and index 4 fills the frame slots.
	/// </summary>
	[Header("SLOT MACHINE BACKGROUND 1000")]
	public Sprite[] slotMachineBg1000;

	public Sprite[] slotMachineFaceSlot1000;

	public Sprite slotMachineAcitve1000;

	public Sprite slotMachineNonActive1000;

	/// <summary>
	/// Bet-10000 frame sprites, consumed by slotMachineChangeBackGround10000.
	/// </summary>
	[Header("SLOT MACHINE BACKGROUND 10000")]
	public Sprite[] slotMachineBg10000;

	public Sprite[] slotMachineFaceSlot10000;

	public Sprite slotMachineAcitve10000;

	public Sprite slotMachineNonActive10000;

	public Animator slotMachineAnimator;

	public Animator slotMachineWinnerBiggerAnimator;

	public Animator slotMachineBrokeMoneyBottleAnimator;

	/// <summary>
	/// The live controller; a second copy destroys its own GameObject in getInstance.
	/// </summary>
	public static SlotMachineControllV2 instance;

	/// <summary>
	/// Reassigned in Start to the LoadingControl found on the object named LoadingGameObject; other
	/// calls go through LoadingControl.instance.
	/// </summary>
	public LoadingControl LoadingControl;

	/// <summary>
	/// Confirm dialog slid on and off screen by _showDialog; okButton's listener is replaced each
	/// time it is reused.
	/// </summary>
	[Header("CONFIRM")]
	public GameObject confirmPanel;

	public Text confirmText;

	public Button okButton;

	/// <summary>
	/// Turns on Application.runInBackground so server callbacks and coroutines keep running when
	/// the app loses focus, then registers the singleton.
	/// </summary>
	private void Awake()
	{
		Application.runInBackground = true;
		getInstance();
	}

	/// <summary>
	/// Keeps the first controller: a later copy destroys its own GameObject and leaves instance
	/// unchanged.
	/// </summary>
	private void getInstance()
	{
		if (instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			instance = this;
		}
	}

	/// <summary>
	/// Leaves for the lobby unless a spin is running, in which case a notice shows for 2 s and
	/// nothing else happens.
	/// </summary>
	public void slotMachineClose()
	{
		if (slotMachineSpinBlock)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang quay, vui lòng chờ quay xong.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else
		{
			// Removes the POT_CHANGED push handler added by slotMachineChangeMoneyBottle, found by
			// a request built with the same name, so pushes stop reaching this screen.
			OutBounMessage outBounMessage = new OutBounMessage("SLOT_MACHINE.POT_CHANGED");
			outBounMessage.addHead();
			App.ws.delHandler(outBounMessage.getReq());
			LoadingControl.instance.loadingScene.SetActive(value: true);
			StartCoroutine(_slotMachineClose());
		}
	}

	/// <summary>
	/// Kills the looping play-button tween, records SlotMachine as the previous scene and loads
	/// LobbyScene, then reopens the mini-game panel after 0.05 s.
	/// </summary>
	private IEnumerator _slotMachineClose()
	{
		// The play-button DOColor loop is infinite (SetLoops(-1)), so it is killed before the
		// scene changes.
		slotMachinePlayImage.DOKill();
		LoadingControl.instance.loadingScene.SetActive(value: true);
		CPlayer.preScene = "SlotMachine";
		SceneManager.LoadScene("LobbyScene");
		yield return new WaitForSeconds(0.05f);
		LoadingControl.instance.miniGamePanel.SetActive(value: true);
	}

	/// <summary>
	/// Setup coroutine. Lays out the columns, requests bet info and the pot, then after a short
	/// wait loads chat, fills the columns, builds the line overlays and applies the first-visit
	/// state.
	/// </summary>
	private IEnumerator Start()
	{
		// Runs the loading overlay routine and waits 0.1 s so the UI rects have sizes before they
		// are read.
		StartCoroutine(LoadingControl.instance._start());
		yield return new WaitForSeconds(0.1f);
		// The layout group is turned off so the manual column positions written below stay in
		// place.
		HorizontalLayoutGroup lay = slotMachinePanelSlot.GetComponent<HorizontalLayoutGroup>();
		lay.enabled = false;
		RectTransform rectSlotPanel = slotMachinePanle[0].GetComponent<RectTransform>();
		RectTransform slotMachineContentPanel1 = slotMachineContentPanel[0].GetComponent<RectTransform>();
		RectTransform slotMachineContentPanel2 = slotMachineContentPanel[1].GetComponent<RectTransform>();
		RectTransform slotMachineContentPanel3 = slotMachineContentPanel[2].GetComponent<RectTransform>();
		RectTransform slotMachineContentPanel4 = slotMachineContentPanel[3].GetComponent<RectTransform>();
		RectTransform slotMachineContentPanel5 = slotMachineContentPanel[4].GetComponent<RectTransform>();
		// Each column is moved to 20 units left of the first slot panel's x, keeping its own y;
		// all five get the same x.
		slotMachineContentPanel1.anchoredPosition = new Vector2(rectSlotPanel.anchoredPosition.x - 20f, slotMachineContentPanel1.anchoredPosition.y);
		slotMachineContentPanel2.anchoredPosition = new Vector2(rectSlotPanel.anchoredPosition.x - 20f, slotMachineContentPanel2.anchoredPosition.y);
		slotMachineContentPanel3.anchoredPosition = new Vector2(rectSlotPanel.anchoredPosition.x - 20f, slotMachineContentPanel3.anchoredPosition.y);
		slotMachineContentPanel4.anchoredPosition = new Vector2(rectSlotPanel.anchoredPosition.x - 20f, slotMachineContentPanel4.anchoredPosition.y);
		slotMachineContentPanel5.anchoredPosition = new Vector2(rectSlotPanel.anchoredPosition.x - 20f, slotMachineContentPanel5.anchoredPosition.y);
		// Each column is widened to the slot panel's width; all five take column 1's height.
		slotMachineContentPanel1.sizeDelta = new Vector2(rectSlotPanel.rect.width, slotMachineContentPanel1.rect.height);
		slotMachineContentPanel2.sizeDelta = new Vector2(rectSlotPanel.rect.width, slotMachineContentPanel1.rect.height);
		slotMachineContentPanel3.sizeDelta = new Vector2(rectSlotPanel.rect.width, slotMachineContentPanel1.rect.height);
		slotMachineContentPanel4.sizeDelta = new Vector2(rectSlotPanel.rect.width, slotMachineContentPanel1.rect.height);
		slotMachineContentPanel5.sizeDelta = new Vector2(rectSlotPanel.rect.width, slotMachineContentPanel1.rect.height);
		RectTransform pointEndLine = slotMachineBgObjectImage[4].GetComponent<RectTransform>();
		RectTransform pointCointLine = slotMachineBgObjectImage[8].GetComponent<RectTransform>();
		// LoadingControl is looked up by object name because the scene reference may differ from
		// the persistent loader.
		LoadingControl = GameObject.Find("LoadingGameObject").GetComponent<LoadingControl>();
		// Fixed screen points for coin effects: fireworks start, win-line start and win-line end.
		slotMachineCoinPostVocaloFire = new Vector2(853f, 480f);
		slotMachineCoinPostLine = new Vector2(853f, 113f);
		slotMachineCoinEndLine = new Vector2(664f, 913f);
		// GET_INFO reply: a byte count of bet levels, one int per level, then a byte count of
		// prizes, each as byte id, byte count and a string value.
		OutBounMessage req_info = new OutBounMessage("SLOT_MACHINE.GET_INFO");
		req_info.addHead();
		App.ws.send(req_info.getReq(), delegate(InBoundMessage res)
		{
			int betCount = res.readByte();
			slotMachineValueNumberBet = new int[betCount];
			for (int i = 0; i < betCount; i++)
			{
				slotMachineValueNumberBet[i] = res.readInt();
			}
			int prizeCount = res.readByte();
			slotMachineSlotPrizeID = new int[prizeCount];
			slotMachineSlotPrizeNumberID = new int[prizeCount];
			slotMachineSlotPrizeValue = new string[prizeCount];
			for (int j = 0; j < prizeCount; j++)
			{
				slotMachineSlotPrizeID[j] = res.readByte();
				slotMachineSlotPrizeNumberID[j] = res.readByte();
				slotMachineSlotPrizeValue[j] = res.readString();
			}
		});
		// GET_INFO_DETAIL for the current bet: free spins (int), pot (int), last-state string of
		// dash-separated lines and the free-spin bet (int). All four fields are read in this
		// order.
		OutBounMessage req_info_detail = new OutBounMessage("SLOT_MACHINE.GET_INFO_DETAIL");
		req_info_detail.addHead();
		req_info_detail.writeInt(slotMachineMoneyBet);
		App.ws.send(req_info_detail.getReq(), delegate(InBoundMessage res)
		{
			int freeSpins = res.readInt();
			App.trace("Slot Machine-So luot quay mien phi : " + freeSpins);
			slotMachineTimesSpinFree = freeSpins;
			slotMachineMoneyBottle = res.readInt();
			slotMachineText[1].text = $"{slotMachineMoneyBottle:0,0}";
			string lastState = res.readString();
			int freeSpinBet = res.readInt();
			// A free-spin bet of 0 cancels any reported free spins.
			if (freeSpinBet == 0)
			{
				slotMachineTimesSpinFree = 0;
			}
			slotMachineText[6].text = slotMachineTimesSpinFree.ToString();
			// Free spins pending: the saved lines are restored. Example: last state "0-4-9" and
			// free-spin bet 100 give lines [0, 4, 9], line label 3 and stake label "300".
			if (slotMachineTimesSpinFree > 0)
			{
				PlayerPrefs.SetInt("NewPlayerSlotMachine", 1);
				lastLineFreeSpin = lastState.Split('-').Select(s => Convert.ToInt32(s)).ToArray();
				App.trace("Slot Machine-Array Last State :" + lastLineFreeSpin.Length);
				slotMachineText[4].text = 0.ToString();
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineText[3].text = lastLineFreeSpin.Length.ToString();
				slotMachineText[5].text = $"{freeSpinBet * lastLineFreeSpin.Length:0,0}";
				// First every toggle is switched off and restyled as inactive; the one-shot flag
				// is set just before each call because the callee clears it.
				for (int k = 0; k < slotMachineLineBetPopUp.Length; k++)
				{
					slotMachineLineBetPopUp[k].SetActive(value: false);
					slotMachineShowLineActivePopUp(open: false);
					slotMachineShowLineActiveNumberPopUp(k + 1);
				}
				// Then each saved line (0-based) is switched back on; the styling call takes the
				// line number 1-based, hence + 1.
				for (int l = 0; l < lastLineFreeSpin.Length; l++)
				{
					slotMachineLineBetPopUp[lastLineFreeSpin[l]].SetActive(value: true);
					slotMachineShowLineActivePopUp(open: true);
					slotMachineShowLineActiveNumberPopUp(lastLineFreeSpin[l] + 1);
				}
			}
			else
			{
				// No free spins: all twenty lines are selected and slotMachineLineBet is filled
				// with 0–19.
				slotMachineTotalLineBet = 20;
				slotMachineText[3].text = slotMachineTotalLineBet.ToString();
				slotMachineLineBet = new int[slotMachineTotalLineBet];
				for (int m = 0; m < slotMachineLineBetPopUp.Length; m++)
				{
					slotMachineLineBetPopUp[m].SetActive(value: true);
					slotMachineLineBet[m] = m;
				}
				slotMachineText[4].text = 0.ToString();
				// Stake label is bet × toggle count, e.g. 100 × 20 shown as "2,000".
				slotMachineText[5].text = $"{slotMachineMoneyBet * slotMachineLineBetPopUp.Length:0,0}";
			}
		});
		// The "0,0" pattern groups thousands with commas and writes at least two digits.
		slotMachineText[2].text = $"{slotMachineMoneyBet:0,0}";
		// A non-positive balance is shown as a literal "0" rather than being formatted.
		slotMachineText[0].text = ((CPlayer.chipBalance > 0) ? App.formatMoney(CPlayer.chipBalance.ToString()) : "0");
		slotMachineUserChipBlance = CPlayer.chipBalance;
		// Registers the pot push handler before the layout wait so updates arrive as soon as
		// possible.
		slotMachineChangeMoneyBottle();
		// Waits for the two replies and the layout to settle before chat and cell creation.
		yield return new WaitForSeconds(0.745f);
		StartCoroutine(slotMachineGetChat(50));
		System.Random rdn = new System.Random();
		// Three random cells per column, added in column order each pass; these are the cells the
		// line overlays are measured against.
		for (int j = 0; j < 3; j++)
		{
			slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[0].transform, worldPositionStays: false);
			slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
			// Cell name is the first digit run in the sprite's string form; later code parses it
			// as the face id. A sprite name with no digits gives an empty name, on which int.Parse
			// throws.
			slotMachineSlotCloneRow.name = Regex.Match(slotMachineSlotCloneRow.GetComponent<Image>().sprite.ToString(), "\\d+").Value;
			slotMachineSlotCloneRow.SetActive(value: true);
			slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[1].transform, worldPositionStays: false);
			slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
			slotMachineSlotCloneRow.name = Regex.Match(slotMachineSlotCloneRow.GetComponent<Image>().sprite.ToString(), "\\d+").Value;
			slotMachineSlotCloneRow.SetActive(value: true);
			slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[2].transform, worldPositionStays: false);
			slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
			slotMachineSlotCloneRow.name = Regex.Match(slotMachineSlotCloneRow.GetComponent<Image>().sprite.ToString(), "\\d+").Value;
			slotMachineSlotCloneRow.SetActive(value: true);
			slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[3].transform, worldPositionStays: false);
			slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
			slotMachineSlotCloneRow.name = Regex.Match(slotMachineSlotCloneRow.GetComponent<Image>().sprite.ToString(), "\\d+").Value;
			slotMachineSlotCloneRow.SetActive(value: true);
			slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[4].transform, worldPositionStays: false);
			slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
			slotMachineSlotCloneRow.name = Regex.Match(slotMachineSlotCloneRow.GetComponent<Image>().sprite.ToString(), "\\d+").Value;
			slotMachineSlotCloneRow.SetActive(value: true);
		}
		// Line overlays are built only now because they read the positions of children 0–2 of each
		// column; both coroutines wait 0.1 s more first.
		StartCoroutine(slotMachineDrawLineLeft());
		StartCoroutine(slotMachineDrawLineWinner());
		// First visit (key still 0): mode is set to 1, the play button pulses, the tutorial hints
		// show and every line toggle is cleared.
		if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
		{
			slotMachineNewUser = 1;
			slotMachinePlayReal = 1;
			slotMachinePlayImage.sprite = slotMachinePlayRealImage;
			slotMachineText[7].text = "CHƠI THẬT";
			// Fades the play button to grey and back forever until DOKill stops it.
			slotMachinePlayImage.DOColor(new Color32(100, 100, 100, byte.MaxValue), 1f).SetLoops(-1);
			slotMachineNewUserBet[0].SetActive(value: true);
			slotMachineNewUserBet[1].SetActive(value: true);
			slotMachineNewUserBet[2].SetActive(value: true);
			slotMachineNewUserLine[2].SetActive(value: true);
			slotMachineNewUserLine[3].SetActive(value: true);
			slotMachineNewUserLine[4].SetActive(value: true);
			// Clears all twenty toggles; the label is rewritten to 0 on each pass.
			for (int i = 0; i < slotMachineLineBetPopUp.Length; i++)
			{
				slotMachineLineBetPopUp[i].SetActive(value: false);
				slotMachineText[3].text = 0.ToString();
			}
		}
		// Both first-visit checks read the key after the wait; if the detail reply with free spins
		// already set it to 1, neither block runs.
		if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0 && slotMachineTimesSpinFree > 0)
		{
			slotMachinePlayReal = 0;
			slotMachineText[7].text = "CHƠI THỬ";
			slotMachinePlayImage.sprite = slotMachinePlayTrialImage;
			slotMachinePlayImage.DOKill();
			slotMachinePlayImage.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
	}

	/// <summary>
	/// Refreshes free spins, pot and saved lines for the current bet. Called with start false after
	/// a spin that leaves free spins, so the line selection is reset to twenty only when start is
	/// true and no free spins remain.
	/// </summary>
	public void slotMachineGetInfoDetail(bool start)
	{
		OutBounMessage out_msg = new OutBounMessage("SLOT_MACHINE.GET_INFO_DETAIL");
		out_msg.addHead();
		out_msg.writeInt(slotMachineMoneyBet);
		// Same reply layout as in Start. Here the free-spin bet is used only for the stake label;
		// the count is taken as sent and written to label 6 directly.
		App.ws.send(out_msg.getReq(), delegate(InBoundMessage res)
		{
			int freeSpins = res.readInt();
			App.trace("Slot Machine-So luot quay mien phi : " + freeSpins);
			slotMachineText[6].text = freeSpins.ToString();
			slotMachineTimesSpinFree = freeSpins;
			slotMachineMoneyBottle = res.readInt();
			slotMachineText[1].text = $"{slotMachineMoneyBottle:0,0}";
			string lastState = res.readString();
			int freeSpinBet = res.readInt();
			if (slotMachineTimesSpinFree > 0)
			{
				PlayerPrefs.SetInt("NewPlayerSlotMachine", 1);
				lastLineFreeSpin = lastState.Split('-').Select(s => Convert.ToInt32(s)).ToArray();
				App.trace("Slot Machine-Array Last State :" + lastLineFreeSpin.Length);
				slotMachineText[4].text = 0.ToString();
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineText[3].text = lastLineFreeSpin.Length.ToString();
				slotMachineText[5].text = $"{freeSpinBet * lastLineFreeSpin.Length:0,0}";
				for (int i = 0; i < slotMachineLineBetPopUp.Length; i++)
				{
					slotMachineLineBetPopUp[i].SetActive(value: false);
					slotMachineShowLineActivePopUp(open: false);
					slotMachineShowLineActiveNumberPopUp(i + 1);
				}
				for (int j = 0; j < lastLineFreeSpin.Length; j++)
				{
					slotMachineLineBetPopUp[lastLineFreeSpin[j]].SetActive(value: true);
					slotMachineShowLineActivePopUp(open: true);
					slotMachineShowLineActiveNumberPopUp(lastLineFreeSpin[j] + 1);
				}
			}
			else if (start)
			{
				// Reached only with start true and no free spins: selects all twenty lines and
				// shows the matching stake.
				slotMachineTotalLineBet = 20;
				slotMachineText[3].text = slotMachineTotalLineBet.ToString();
				slotMachineLineBet = new int[slotMachineTotalLineBet];
				for (int k = 0; k < slotMachineLineBetPopUp.Length; k++)
				{
					slotMachineLineBetPopUp[k].SetActive(value: true);
					slotMachineLineBet[k] = k;
				}
				slotMachineText[4].text = 0.ToString();
				slotMachineText[5].text = $"{slotMachineMoneyBet * slotMachineLineBetPopUp.Length:0,0}";
			}
		});
	}

	/// <summary>
	/// Registers a persistent handler for POT_CHANGED pushes; slotMachineClose removes it.
	/// </summary>
	public void slotMachineChangeMoneyBottle()
	{
		OutBounMessage outBounMessage = new OutBounMessage("SLOT_MACHINE.POT_CHANGED");
		outBounMessage.addHead();
		// Push layout: one skipped byte, an int count, then count pairs of bet level and new pot
		// value.
		App.ws.sendHandler(outBounMessage.getReq(), delegate(InBoundMessage res)
		{
			res.readByte();
			int potCount = res.readInt();
			for (int j = 0; j < potCount; j++)
			{
				int bet = res.readInt();
				int dir = res.readInt();
				// Only the pair for the current bet animates the pot label; the instance check
				// skips pushes that arrive after this controller is gone.
				if (slotMachineMoneyBet == bet && instance != null)
				{
					StartCoroutine(slotMachineExchangeBottleText(slotMachineMoneyBottle, dir, 0.5f));
				}
			}
		});
	}

	/// <summary>
	/// Counts the pot label from source to dir over time seconds. Example: 1,000 to 1,500 over 0.5
	/// s runs at rate 2, so a 0.1 s frame shows 1,100.
	/// </summary>
	private IEnumerator slotMachineExchangeBottleText(int source, int dir, float time)
	{
		float rate = 1f / time;
		float val = 0f;
		while (val < 1f)
		{
			// val can pass 1 on the last frame; Mathf.Lerp clamps it, so the label ends exactly on
			// dir.
			val += Time.deltaTime * rate;
			int moneyBottle = (int)Mathf.Lerp(source, dir, val);
			slotMachineText[1].text = $"{moneyBottle:0,0}";
			yield return null;
		}
		// The stored pot is updated only when the animation ends, so a push that arrives
		// mid-animation starts from the old value.
		slotMachineMoneyBottle = dir;
	}

	/// <summary>
	/// Hides the notice popup; scheduled by name through Invoke, so the method name must stay
	/// unchanged.
	/// </summary>
	public void slotMachineClosePopup()
	{
		slotMachinePopupNotify.SetActive(value: false);
	}

	private IEnumerator slotMachineDrawLineLeft()
	{
		yield return new WaitForSeconds(0.1f);
		slotMachineDrawLine(0, 1, 1, 1, 1, 1, left: true);
		slotMachineDrawCircle(0, 0, 1, 1, 1, 1, 1, left: true);
		slotMachineDrawLine(1, 2, 2, 2, 2, 2, left: true);
		slotMachineDrawCircle(1, 1, 2, 2, 2, 2, 2, left: true);
		slotMachineDrawLine(2, 0, 0, 0, 0, 0, left: true);
		slotMachineDrawCircle(2, 2, 0, 0, 0, 0, 0, left: true);
		slotMachineDrawLine(3, 1, 1, 2, 1, 1, left: true);
		slotMachineDrawCircle(3, 3, 1, 1, 2, 1, 1, left: true);
		slotMachineDrawLine(4, 1, 1, 0, 1, 1, left: true);
		slotMachineDrawCircle(4, 4, 1, 1, 0, 1, 1, left: true);
		slotMachineDrawLine(5, 2, 2, 1, 2, 2, left: true);
		slotMachineDrawCircle(5, 5, 2, 2, 1, 2, 2, left: true);
		slotMachineDrawLine(6, 0, 0, 1, 0, 0, left: true);
		slotMachineDrawCircle(6, 6, 0, 0, 1, 0, 0, left: true);
		slotMachineDrawLine(7, 2, 0, 2, 0, 2, left: true);
		slotMachineDrawCircle(7, 7, 2, 0, 2, 0, 2, left: true);
		slotMachineDrawLine(8, 0, 2, 0, 2, 0, left: true);
		slotMachineDrawCircle(8, 8, 0, 2, 0, 2, 0, left: true);
		slotMachineDrawLine(9, 1, 2, 0, 2, 1, left: true);
		slotMachineDrawCircle(9, 9, 1, 2, 0, 2, 1, left: true);
		slotMachineDrawLine(10, 0, 1, 2, 1, 0, left: false);
		slotMachineDrawCircle(10, 10, 0, 1, 2, 1, 0, left: false);
		slotMachineDrawLine(11, 2, 1, 0, 1, 2, left: false);
		slotMachineDrawCircle(11, 11, 2, 1, 0, 1, 2, left: false);
		slotMachineDrawLine(12, 1, 2, 1, 0, 1, left: false);
		slotMachineDrawCircle(12, 12, 1, 2, 1, 0, 1, left: false);
		slotMachineDrawLine(13, 1, 0, 1, 2, 1, left: false);
		slotMachineDrawCircle(13, 13, 1, 0, 1, 2, 1, left: false);
		slotMachineDrawLine(14, 0, 1, 1, 1, 0, left: false);
		slotMachineDrawCircle(14, 14, 0, 1, 1, 1, 0, left: false);
		slotMachineDrawLine(15, 2, 1, 1, 1, 2, left: false);
		slotMachineDrawCircle(15, 15, 2, 1, 1, 1, 2, left: false);
		slotMachineDrawLine(16, 1, 0, 0, 0, 1, left: false);
		slotMachineDrawCircle(16, 16, 1, 0, 0, 0, 1, left: false);
		slotMachineDrawLine(17, 1, 2, 2, 2, 1, left: false);
		slotMachineDrawCircle(17, 17, 1, 2, 2, 2, 1, left: false);
		slotMachineDrawLine(18, 2, 2, 1, 0, 0, left: false);
		slotMachineDrawCircle(18, 18, 2, 2, 1, 0, 0, left: false);
		slotMachineDrawLine(19, 0, 0, 1, 2, 2, left: false);
		slotMachineDrawCircle(19, 19, 0, 0, 1, 2, 2, left: false);
	}

	/// <summary>
	/// Adds five stretched segments under overlay line: marker to the first cell, then cell to cell
	/// across the columns. Row values index children 0–2 of each column.
	/// </summary>
	public void slotMachineDrawLine(int line, int point1, int point2, int point3, int point4, int point5, bool left)
	{
		// left walks columns 0→4; otherwise point1 is read from column 4 and point5 from column 0.
		if (left)
		{
			// Segments are children of the overlay, so showing or hiding the overlay shows or
			// hides the whole line.
			GameObject segment1 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment1.SetActive(value: true);
			slotMachineDrawLine(segment1, slotMachinePointLine[line].transform.position, slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position, _mirrorZ: true);
			GameObject segment2 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment2.SetActive(value: true);
			slotMachineDrawLine(segment2, slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position, slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position, _mirrorZ: true);
			GameObject segment3 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment3.SetActive(value: true);
			slotMachineDrawLine(segment3, slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, _mirrorZ: true);
			GameObject segment4 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment4.SetActive(value: true);
			slotMachineDrawLine(segment4, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position, _mirrorZ: true);
			GameObject segment5 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment5.SetActive(value: true);
			slotMachineDrawLine(segment5, slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position, slotMachineContentPanel[4].transform.GetChild(point5).gameObject.transform.position, _mirrorZ: true);
		}
		else
		{
			// Mirror of the left branch for lines that start at a right-side marker.
			GameObject segment1 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment1.SetActive(value: true);
			slotMachineDrawLine(segment1, slotMachinePointLine[line].transform.position, slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position, _mirrorZ: true);
			GameObject segment2 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment2.SetActive(value: true);
			slotMachineDrawLine(segment2, slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position, slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position, _mirrorZ: true);
			GameObject segment3 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment3.SetActive(value: true);
			slotMachineDrawLine(segment3, slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, _mirrorZ: true);
			GameObject segment4 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment4.SetActive(value: true);
			slotMachineDrawLine(segment4, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position, _mirrorZ: true);
			GameObject segment5 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			segment5.SetActive(value: true);
			slotMachineDrawLine(segment5, slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position, slotMachineContentPanel[0].transform.GetChild(point5).gameObject.transform.position, _mirrorZ: true);
		}
	}

	/// <summary>
	/// Adds six circles under overlay line: one at marker pointstart and one on each of the five
	/// cells. Every call here passes pointstart equal to line.
	/// </summary>
	public void slotMachineDrawCircle(int line, int pointstart, int point1, int point2, int point3, int point4, int point5, bool left)
	{
		if (left)
		{
			// Circles take the marker's world position after being parented, so they sit on the
			// marker whatever the parent offset.
			GameObject circleStart = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circleStart.transform.position = slotMachinePointLine[pointstart].transform.position;
			circleStart.SetActive(value: true);
			GameObject circle1 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle1.transform.position = slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position;
			circle1.SetActive(value: true);
			GameObject circle2 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle2.transform.position = slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position;
			circle2.SetActive(value: true);
			GameObject circle3 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle3.transform.position = slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position;
			circle3.SetActive(value: true);
			GameObject circle4 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle4.transform.position = slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position;
			circle4.SetActive(value: true);
			GameObject circle5 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle5.transform.position = slotMachineContentPanel[4].transform.GetChild(point5).gameObject.transform.position;
			circle5.SetActive(value: true);
		}
		else
		{
			// Right-side variant: circle1 sits in column 4 and circle5 in column 0.
			GameObject circleStart = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circleStart.transform.position = slotMachinePointLine[pointstart].transform.position;
			circleStart.SetActive(value: true);
			GameObject circle1 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle1.transform.position = slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position;
			circle1.SetActive(value: true);
			GameObject circle2 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle2.transform.position = slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position;
			circle2.SetActive(value: true);
			GameObject circle3 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle3.transform.position = slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position;
			circle3.SetActive(value: true);
			GameObject circle4 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle4.transform.position = slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position;
			circle4.SetActive(value: true);
			GameObject circle5 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLine[line].transform, worldPositionStays: false);
			circle5.transform.position = slotMachineContentPanel[0].transform.GetChild(point5).gameObject.transform.position;
			circle5.SetActive(value: true);
		}
	}

	/// <summary>
	/// Lays a sprite between two world points. Example: from (0,0,0) to (100,0,0) the sprite is
	/// centred at (50,0,0), its right axis points to −x after the mirror, and its x scale is 100 ×
	/// 1.2 = 120.
	/// </summary>
	public void slotMachineDrawLine(GameObject _sprite, Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
	{
		// The midpoint is used because the segment sprite is centred on its own pivot.
		Vector3 middle = (_initialPosition + _finalPosition) / 2f;
		_sprite.transform.position = middle;
		Vector3 direction = _finalPosition - _initialPosition;
		direction = Vector3.Normalize(direction);
		// Setting transform.right rotates the sprite so its x axis runs along the segment.
		_sprite.transform.right = direction;
		if (_mirrorZ)
		{
			// With _mirrorZ the axis is flipped; every caller here passes true.
			_sprite.transform.right *= -1f;
		}
		Vector3 localScale = new Vector3(1f, 1f, 1f);
		// Length is 1.2 × the distance so neighbouring segments overlap at the joints.
		localScale.x = Vector3.Distance(_initialPosition, _finalPosition) * 1.2f;
		_sprite.transform.localScale = localScale;
	}

	/// <summary>
	/// Shows normal line numberLine (0-based) and hides it about 1 s later through
	/// slotMachineHideLine.
	/// </summary>
	public void slotMachineShowLine(int numberLine)
	{
		App.trace("Lenght: " + slotMachinePointLine.Length);
		slotMachinePointLine[numberLine].SetActive(value: true);
		// Every branch starts the same hide; the chain adds no per-line behaviour.
		if (numberLine == 5)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 1)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 7)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 4)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 0)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 3)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 9)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 6)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 2)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 8)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 15)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 11)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 18)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 13)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 12)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 16)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 17)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 14)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else if (numberLine == 10)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
		else
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine, winner: false));
		}
	}

	/// <summary>
	/// Builds the twenty winner overlays with the same row patterns as slotMachineDrawLineLeft, but
	/// under slotMachinePointLineWinner.
	/// </summary>
	private IEnumerator slotMachineDrawLineWinner()
	{
		yield return new WaitForSeconds(0.1f);
		slotMachineDrawLineWinner(0, 1, 1, 1, 1, 1, left: true);
		slotMachineDrawCircleWinner(0, 0, 1, 1, 1, 1, 1, left: true);
		slotMachineDrawLineWinner(1, 2, 2, 2, 2, 2, left: true);
		slotMachineDrawCircleWinner(1, 1, 2, 2, 2, 2, 2, left: true);
		slotMachineDrawLineWinner(2, 0, 0, 0, 0, 0, left: true);
		slotMachineDrawCircleWinner(2, 2, 0, 0, 0, 0, 0, left: true);
		slotMachineDrawLineWinner(3, 1, 1, 2, 1, 1, left: true);
		slotMachineDrawCircleWinner(3, 3, 1, 1, 2, 1, 1, left: true);
		slotMachineDrawLineWinner(4, 1, 1, 0, 1, 1, left: true);
		slotMachineDrawCircleWinner(4, 4, 1, 1, 0, 1, 1, left: true);
		slotMachineDrawLineWinner(5, 2, 2, 1, 2, 2, left: true);
		slotMachineDrawCircleWinner(5, 5, 2, 2, 1, 2, 2, left: true);
		slotMachineDrawLineWinner(6, 0, 0, 1, 0, 0, left: true);
		slotMachineDrawCircleWinner(6, 6, 0, 0, 1, 0, 0, left: true);
		slotMachineDrawLineWinner(7, 2, 0, 2, 0, 2, left: true);
		slotMachineDrawCircleWinner(7, 7, 2, 0, 2, 0, 2, left: true);
		slotMachineDrawLineWinner(8, 0, 2, 0, 2, 0, left: true);
		slotMachineDrawCircleWinner(8, 8, 0, 2, 0, 2, 0, left: true);
		slotMachineDrawLineWinner(9, 1, 2, 0, 2, 1, left: true);
		slotMachineDrawCircleWinner(9, 9, 1, 2, 0, 2, 1, left: true);
		slotMachineDrawLineWinner(10, 0, 1, 2, 1, 0, left: false);
		slotMachineDrawCircleWinner(10, 10, 0, 1, 2, 1, 0, left: false);
		slotMachineDrawLineWinner(11, 2, 1, 0, 1, 2, left: false);
		slotMachineDrawCircleWinner(11, 11, 2, 1, 0, 1, 2, left: false);
		slotMachineDrawLineWinner(12, 1, 2, 1, 0, 1, left: false);
		slotMachineDrawCircleWinner(12, 12, 1, 2, 1, 0, 1, left: false);
		slotMachineDrawLineWinner(13, 1, 0, 1, 2, 1, left: false);
		slotMachineDrawCircleWinner(13, 13, 1, 0, 1, 2, 1, left: false);
		slotMachineDrawLineWinner(14, 0, 1, 1, 1, 0, left: false);
		slotMachineDrawCircleWinner(14, 14, 0, 1, 1, 1, 0, left: false);
		slotMachineDrawLineWinner(15, 2, 1, 1, 1, 2, left: false);
		slotMachineDrawCircleWinner(15, 15, 2, 1, 1, 1, 2, left: false);
		slotMachineDrawLineWinner(16, 1, 0, 0, 0, 1, left: false);
		slotMachineDrawCircleWinner(16, 16, 1, 0, 0, 0, 1, left: false);
		slotMachineDrawLineWinner(17, 1, 2, 2, 2, 1, left: false);
		slotMachineDrawCircleWinner(17, 17, 1, 2, 2, 2, 1, left: false);
		slotMachineDrawLineWinner(18, 2, 2, 1, 0, 0, left: false);
		slotMachineDrawCircleWinner(18, 18, 2, 2, 1, 0, 0, left: false);
		slotMachineDrawLineWinner(19, 0, 0, 1, 2, 2, left: false);
		slotMachineDrawCircleWinner(19, 19, 0, 0, 1, 2, 2, left: false);
	}

	/// <summary>
	/// Same segment layout as slotMachineDrawLine, parented to the winner overlay instead.
	/// </summary>
	public void slotMachineDrawLineWinner(int line, int point1, int point2, int point3, int point4, int point5, bool left)
	{
		if (left)
		{
			GameObject segment1 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment1.SetActive(value: true);
			// The start point is still the normal overlay's position, so both line sets share
			// their markers.
			slotMachineDrawLine(segment1, slotMachinePointLine[line].transform.position, slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position, _mirrorZ: true);
			GameObject segment2 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment2.SetActive(value: true);
			slotMachineDrawLine(segment2, slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position, slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position, _mirrorZ: true);
			GameObject segment3 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment3.SetActive(value: true);
			slotMachineDrawLine(segment3, slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, _mirrorZ: true);
			GameObject segment4 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment4.SetActive(value: true);
			slotMachineDrawLine(segment4, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position, _mirrorZ: true);
			GameObject segment5 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment5.SetActive(value: true);
			slotMachineDrawLine(segment5, slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position, slotMachineContentPanel[4].transform.GetChild(point5).gameObject.transform.position, _mirrorZ: true);
		}
		else
		{
			// Right-side variant, walking columns 4→0.
			GameObject segment1 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment1.SetActive(value: true);
			slotMachineDrawLine(segment1, slotMachinePointLine[line].transform.position, slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position, _mirrorZ: true);
			GameObject segment2 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment2.SetActive(value: true);
			slotMachineDrawLine(segment2, slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position, slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position, _mirrorZ: true);
			GameObject segment3 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment3.SetActive(value: true);
			slotMachineDrawLine(segment3, slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, _mirrorZ: true);
			GameObject segment4 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment4.SetActive(value: true);
			slotMachineDrawLine(segment4, slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position, slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position, _mirrorZ: true);
			GameObject segment5 = UnityEngine.Object.Instantiate(slotMachinePointLineElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			segment5.SetActive(value: true);
			slotMachineDrawLine(segment5, slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position, slotMachineContentPanel[0].transform.GetChild(point5).gameObject.transform.position, _mirrorZ: true);
		}
	}

	/// <summary>
	/// Same circle layout as slotMachineDrawCircle, parented to the winner overlay.
	/// </summary>
	public void slotMachineDrawCircleWinner(int line, int pointstart, int point1, int point2, int point3, int point4, int point5, bool left)
	{
		if (left)
		{
			GameObject circleStart = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circleStart.transform.position = slotMachinePointLine[pointstart].transform.position;
			circleStart.SetActive(value: true);
			GameObject circle1 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle1.transform.position = slotMachineContentPanel[0].transform.GetChild(point1).gameObject.transform.position;
			circle1.SetActive(value: true);
			GameObject circle2 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle2.transform.position = slotMachineContentPanel[1].transform.GetChild(point2).gameObject.transform.position;
			circle2.SetActive(value: true);
			GameObject circle3 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle3.transform.position = slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position;
			circle3.SetActive(value: true);
			GameObject circle4 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle4.transform.position = slotMachineContentPanel[3].transform.GetChild(point4).gameObject.transform.position;
			circle4.SetActive(value: true);
			GameObject circle5 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle5.transform.position = slotMachineContentPanel[4].transform.GetChild(point5).gameObject.transform.position;
			circle5.SetActive(value: true);
		}
		else
		{
			GameObject circleStart = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circleStart.transform.position = slotMachinePointLine[pointstart].transform.position;
			circleStart.SetActive(value: true);
			GameObject circle1 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle1.transform.position = slotMachineContentPanel[4].transform.GetChild(point1).gameObject.transform.position;
			circle1.SetActive(value: true);
			GameObject circle2 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle2.transform.position = slotMachineContentPanel[3].transform.GetChild(point2).gameObject.transform.position;
			circle2.SetActive(value: true);
			GameObject circle3 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle3.transform.position = slotMachineContentPanel[2].transform.GetChild(point3).gameObject.transform.position;
			circle3.SetActive(value: true);
			GameObject circle4 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle4.transform.position = slotMachineContentPanel[1].transform.GetChild(point4).gameObject.transform.position;
			circle4.SetActive(value: true);
			GameObject circle5 = UnityEngine.Object.Instantiate(slotMachinePointCircleElement, slotMachinePointLineWinner[line].transform, worldPositionStays: false);
			circle5.transform.position = slotMachineContentPanel[0].transform.GetChild(point5).gameObject.transform.position;
			circle5.SetActive(value: true);
		}
	}

	/// <summary>
	/// Shows winner line numberLine, which is 1-based (server index + 1). With perLine it also dims
	/// all visible cells and highlights the cells that match numberIcoWinner; either way the line
	/// hides after slotMachineTimeToHideLineAndIcon.
	/// </summary>
	public void slotMachineShowLineWinner(int numberLine, bool perLine, int numberIcoWinner)
	{
		// 1-based to 0-based: numberLine 6 shows winner overlay 5.
		slotMachinePointLineWinner[numberLine - 1].SetActive(value: true);
		if (perLine)
		{
			// Dims children 0–2 of all five columns to grey so only the matching cells stand out.
			for (int i = 0; i < 5; i++)
			{
				slotMachineContentPanel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32(114, 114, 114, byte.MaxValue);
				slotMachineContentPanel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color32(114, 114, 114, byte.MaxValue);
				slotMachineContentPanel[i].transform.GetChild(2).gameObject.GetComponent<Image>().color = new Color32(114, 114, 114, byte.MaxValue);
			}
			if (numberLine == 6)
			{
				slotMachineShowIcoWinner(2, 2, 1, 2, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 2)
			{
				slotMachineShowIcoWinner(2, 2, 2, 2, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 8)
			{
				slotMachineShowIcoWinner(2, 0, 2, 0, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 5)
			{
				slotMachineShowIcoWinner(1, 1, 0, 1, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 1)
			{
				slotMachineShowIcoWinner(1, 1, 1, 1, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 4)
			{
				slotMachineShowIcoWinner(1, 1, 2, 1, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 10)
			{
				slotMachineShowIcoWinner(1, 2, 0, 2, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 7)
			{
				slotMachineShowIcoWinner(0, 0, 1, 0, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 3)
			{
				slotMachineShowIcoWinner(0, 0, 0, 0, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 9)
			{
				slotMachineShowIcoWinner(0, 2, 0, 2, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 16)
			{
				slotMachineShowIcoWinner(2, 1, 1, 1, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 12)
			{
				slotMachineShowIcoWinner(2, 1, 0, 1, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 19)
			{
				slotMachineShowIcoWinner(0, 0, 1, 2, 2, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 14)
			{
				slotMachineShowIcoWinner(1, 2, 1, 0, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 13)
			{
				slotMachineShowIcoWinner(1, 0, 1, 2, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 17)
			{
				slotMachineShowIcoWinner(1, 0, 0, 0, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 18)
			{
				slotMachineShowIcoWinner(1, 2, 2, 2, 1, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 15)
			{
				slotMachineShowIcoWinner(0, 1, 1, 1, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else if (numberLine == 11)
			{
				slotMachineShowIcoWinner(0, 1, 2, 1, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
			else
			{
				slotMachineShowIcoWinner(2, 2, 1, 0, 0, numberIcoWinner);
				StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
			}
		}
		else if (numberLine == 6)
		{
			// Without perLine only the overlay is shown and then hidden; every branch is the same.
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 2)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 8)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 5)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 1)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 4)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 10)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 7)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 3)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 9)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 16)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 12)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 19)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 14)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 13)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 17)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 18)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 15)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else if (numberLine == 11)
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
		else
		{
			StartCoroutine(slotMachineHideLine(2f, numberLine - 1, winner: true));
		}
	}

	/// <summary>
	/// Highlights, in each column, the cell at the given row whose name equals numberIconWinner:
	/// its highlight child shows, its colour returns to white and it starts a wobble. A cell name
	/// that is not a number makes int.Parse throw.
	/// </summary>
	public void slotMachineShowIcoWinner(int row1, int row2, int row3, int row4, int row5, int numberIconWinner)
	{
		// Face ids are compared through the cell name, set from the sprite when the cell was made.
		if (numberIconWinner == int.Parse(slotMachineContentPanel[0].transform.GetChild(row1).name))
		{
			slotMachineContentPanel[0].transform.GetChild(row1).GetChild(0).gameObject.SetActive(value: true);
			slotMachineContentPanel[0].transform.GetChild(row1).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, slotMachineContentPanel[0].transform.GetChild(row1).gameObject, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), end: false, loop: true));
			// One hide is scheduled per matching cell; each resets all five listed cells, so extra
			// hides repeat the same work.
			StartCoroutine(slotMachineHideIcoWinner(row1, row2, row3, row4, row5));
		}
		if (numberIconWinner == int.Parse(slotMachineContentPanel[1].transform.GetChild(row2).name))
		{
			slotMachineContentPanel[1].transform.GetChild(row2).GetChild(0).gameObject.SetActive(value: true);
			slotMachineContentPanel[1].transform.GetChild(row2).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, slotMachineContentPanel[1].transform.GetChild(row2).gameObject, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), end: false, loop: true));
			StartCoroutine(slotMachineHideIcoWinner(row1, row2, row3, row4, row5));
		}
		if (numberIconWinner == int.Parse(slotMachineContentPanel[2].transform.GetChild(row3).name))
		{
			slotMachineContentPanel[2].transform.GetChild(row3).GetChild(0).gameObject.SetActive(value: true);
			slotMachineContentPanel[2].transform.GetChild(row3).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, slotMachineContentPanel[2].transform.GetChild(row3).gameObject, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), end: false, loop: true));
			StartCoroutine(slotMachineHideIcoWinner(row1, row2, row3, row4, row5));
		}
		if (numberIconWinner == int.Parse(slotMachineContentPanel[3].transform.GetChild(row4).name))
		{
			slotMachineContentPanel[3].transform.GetChild(row4).GetChild(0).gameObject.SetActive(value: true);
			slotMachineContentPanel[3].transform.GetChild(row4).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, slotMachineContentPanel[3].transform.GetChild(row4).gameObject, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), end: false, loop: true));
			StartCoroutine(slotMachineHideIcoWinner(row1, row2, row3, row4, row5));
		}
		if (numberIconWinner == int.Parse(slotMachineContentPanel[4].transform.GetChild(row5).name))
		{
			slotMachineContentPanel[4].transform.GetChild(row5).GetChild(0).gameObject.SetActive(value: true);
			slotMachineContentPanel[4].transform.GetChild(row5).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, slotMachineContentPanel[4].transform.GetChild(row5).gameObject, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), end: false, loop: true));
			StartCoroutine(slotMachineHideIcoWinner(row1, row2, row3, row4, row5));
		}
	}

	/// <summary>
	/// Hides one overlay after a fixed wait: slotMachineTimeToHideLineAndIcon for winner lines and
	/// 1 s for normal lines. The time argument does not change the wait.
	/// </summary>
	private IEnumerator slotMachineHideLine(float time, int numberLine, bool winner)
	{
		if (winner)
		{
			yield return new WaitForSeconds(slotMachineTimeToHideLineAndIcon);
			slotMachinePointLineWinner[numberLine].SetActive(value: false);
		}
		else
		{
			yield return new WaitForSeconds(1f);
			slotMachinePointLine[numberLine].SetActive(value: false);
		}
	}

	/// <summary>
	/// After slotMachineTimeToHideLineAndIcon turns off the highlight child of the five cells on
	/// the line, matched or not; colour and rotation are reset elsewhere.
	/// </summary>
	private IEnumerator slotMachineHideIcoWinner(int row1, int row2, int row3, int row4, int row5)
	{
		yield return new WaitForSeconds(slotMachineTimeToHideLineAndIcon);
		slotMachineContentPanel[0].transform.GetChild(row1).GetChild(0).gameObject.SetActive(value: false);
		slotMachineContentPanel[1].transform.GetChild(row2).GetChild(0).gameObject.SetActive(value: false);
		slotMachineContentPanel[2].transform.GetChild(row3).GetChild(0).gameObject.SetActive(value: false);
		slotMachineContentPanel[3].transform.GetChild(row4).GetChild(0).gameObject.SetActive(value: false);
		slotMachineContentPanel[4].transform.GetChild(row5).GetChild(0).gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Wobbles a cell by lerping its euler angles. The chain runs 0→10° over 0.3 s, then 10→−10°
	/// over 0.6 s, then −10→0° over 0.3 s, and stops, about 1.2 s in all.
	/// </summary>
	private IEnumerator slotMachineRotationIcoWinner(float time, GameObject ico, Vector3 startRotation, Vector3 endRotation, bool end, bool loop)
	{
		float rate = 1f / time;
		float val = 0f;
		// The end step runs its lerp and stops without starting another step.
		if (end)
		{
			while (val < 1f)
			{
				val += Time.deltaTime * rate;
				ico.transform.eulerAngles = Vector3.Lerp(startRotation, endRotation, val);
				yield return null;
			}
			yield break;
		}
		while (val < 1f)
		{
			val += Time.deltaTime * rate;
			ico.transform.eulerAngles = Vector3.Lerp(startRotation, endRotation, val);
			yield return null;
		}
		// The first step (loop true) is followed by the wide swing, and the swing (loop false) by
		// the settling end step.
		if (loop)
		{
			StartCoroutine(slotMachineRotationIcoWinner(0.6f, ico, new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, -10f), end: false, loop: false));
		}
		else
		{
			StartCoroutine(slotMachineRotationIcoWinner(0.3f, ico, new Vector3(0f, 0f, -10f), new Vector3(0f, 0f, 0f), end: true, loop: false));
		}
	}

	/// <summary>
	/// Toggles slotMachinePlayReal. It is refused during a spin or while free spins remain;
	/// switching to 1 also turns off auto spin and reselects all twenty lines.
	/// </summary>
	public void slotMachineSetPlayMode()
	{
		// Every refusal uses the shared notice popup, closed by name 2 s later.
		if (slotMachineSpinBlock)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang quay, vui lòng chờ quay xong.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else if (slotMachineTimesSpinFree > 0)
		{
			// Free spins are tied to their saved lines and mode, so the mode stays fixed until
			// they are used.
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn còn lượt quay miễn phí, vui lòng quay hết.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else if (slotMachinePlayReal == 1)
		{
			// 1 → 0: the button shows the trial sprite and stops pulsing.
			slotMachineText[4].text = 0.ToString();
			slotMachinePlayReal = 0;
			slotMachineText[7].text = "CHƠI THỬ";
			slotMachinePlayImage.sprite = slotMachinePlayTrialImage;
			slotMachinePlayImage.DOKill();
			slotMachinePlayImage.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thật.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else
		{
			// 0 → 1: the button pulses again and auto spin is cleared, since slotMachineAutoSpin
			// refuses mode 1.
			slotMachineText[4].text = 0.ToString();
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thử.";
			Invoke("slotMachineClosePopup", 2f);
			slotMachinePlayReal = 1;
			slotMachineText[7].text = "CHƠI THẬT";
			slotMachinePlayImage.sprite = slotMachinePlayRealImage;
			slotMachinePlayImage.DOColor(new Color32(100, 100, 100, byte.MaxValue), 1f).SetLoops(-1);
			slotMachineAutoSpinImage.sprite = slotMachineAutoSpinNonActive;
			slotMachineText[10].text = "TỰ QUAY";
			slotMachineAutoSpinValue = false;
			slotMachineTotalLineBet = 20;
			slotMachineText[3].text = slotMachineTotalLineBet.ToString();
			// Stake shown without thousand grouping here, e.g. 20 × 1000 as "20000".
			slotMachineText[5].text = (slotMachineTotalLineBet * slotMachineMoneyBet).ToString();
			slotMachineLineBet = new int[slotMachineTotalLineBet];
			// Reselects all twenty toggles and restyles each marker for the current bet level, as
			// in the "all" pick.
			for (int i = 0; i < slotMachineLineBetPopUp.Length; i++)
			{
				slotMachineLineBetPopUp[i].SetActive(value: true);
				slotMachineLineBet[i] = i;
				// At bet 100 indices 0–9 take left sprites and 10–19 right sprites.
				if (slotMachineMoneyBet == 100)
				{
					if (i < 10)
					{
						slotMachineLine[i].GetComponent<Image>().sprite = slotMachineLineLeftActive;
						slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
					else
					{
						slotMachineLine[i].GetComponent<Image>().sprite = slotMachineLineRightActive;
						slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineLine[i].GetComponent<Image>().sprite = slotMachineAcitve1000;
					slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLine[i].GetComponent<Image>().sprite = slotMachineAcitve10000;
					slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
		}
		// Logs the resulting mode for tracing.
		App.trace("|||| " + slotMachinePlayReal);
	}

	/// <summary>
	/// Spin entry point from the button and from auto spin. Checks the guards, sends
	/// SLOT_MACHINE.START with the bet, lines and mode, stores the reply in the shared result
	/// fields and starts slotMachineStartSpin.
	/// </summary>
	public void slotMachineStart()
	{
		// First visit: hides the spin and line hints, shows the trial notice for 5 s and sets the
		// key to 1, so the tutorial does not repeat.
		if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
		{
			slotMachineNewUserSpin[0].SetActive(value: false);
			slotMachineNewUserSpin[1].SetActive(value: false);
			slotMachineNewUserLine[3].SetActive(value: false);
			slotMachineNewUserLine[4].SetActive(value: false);
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thử.";
			Invoke("slotMachineClosePopup", 5f);
			PlayerPrefs.SetInt("NewPlayerSlotMachine", 1);
		}
		else
		{
			// Returning player: clears the tutorial flag that holds off the switch to mode 0.
			slotMachineNewUser = 0;
		}
		slotMachineText[4].text = 0.ToString();
		// No lines and no free spins: nothing is sent.
		if (slotMachineTotalLineBet == 0 && slotMachineTimesSpinFree == 0)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn chưa chọn dòng cược";
			Invoke("slotMachineClosePopup", 2f);
		}
		else if (slotMachineSpinBlock)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang quay, vui lòng chờ quay xong.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else
		{
			// Clears the fail popup and every highlight before the block is set, so old results do
			// not show during the new spin.
			slotMachinePopupFail.SetActive(value: false);
			// Also stops all coroutines; when auto spin calls this from the end of
			// slotMachineChangePivotDeleteSlot, that coroutine is not resumed after its current
			// step, which is its last.
			slotMachineStopAllEffect();
			slotMachineSpinBlock = true;
			// Only mode 0 without free spins needs funds: stake = bet × lines, e.g. 1,000 × 20 =
			// 20,000 against the displayed balance.
			if (slotMachineUserChipBlance < slotMachineMoneyBet * slotMachineTotalLineBet && slotMachinePlayReal == 0 && slotMachineTimesSpinFree == 0)
			{
				slotMachineSpinBlock = false;
				for (int i = 0; i < slotMachinePointLine.Length; i++)
				{
					slotMachinePointLine[i].SetActive(value: false);
				}
				// With payments hidden a plain error is shown; otherwise the confirm dialog offers
				// verification or recharge.
				if (CPlayer.hidePayment)
				{
					App.showErr("Bạn không đủ " + App.formatMoney(slotMachineMoneyBet * slotMachineTotalLineBet + "") + " Chip để chơi!", false, false);
					return;
				}
				// okButton's old listeners are removed first so earlier dialog actions do not also
				// fire.
				confirmText.text = "Bạn không đủ " + App.formatMoney(slotMachineMoneyBet * slotMachineTotalLineBet + "") + " Chip để chơi!";
				_showDialog(isOpen: true);
				okButton.onClick.RemoveAllListeners();
				okButton.onClick.AddListener(delegate
				{
					_showLogicWhenNotEnough();
				});
				return;
			}
			OutBounMessage out_msg = new OutBounMessage("SLOT_MACHINE.START");
			out_msg.addHead();
			out_msg.writeInt(slotMachineMoneyBet);
			// Free spins without parsed lines cannot be replayed, so the count is reset to 0 and a
			// normal spin is sent.
			if (slotMachineTimesSpinFree > 0 && lastLineFreeSpin == null)
			{
				slotMachineTimesSpinFree = 0;
			}
			// Free spin: the saved lines are copied into slotMachineLineBet and sent as a byte
			// count followed by one byte per line.
			if (slotMachineTimesSpinFree > 0)
			{
				slotMachineTotalLineBet = lastLineFreeSpin.Length;
				slotMachineLineBet = new int[lastLineFreeSpin.Length];
				for (int j = 0; j < lastLineFreeSpin.Length; j++)
				{
					slotMachineLineBet[j] = lastLineFreeSpin[j];
				}
				out_msg.writeByte(lastLineFreeSpin.Length);
				for (int k = 0; k < lastLineFreeSpin.Length; k++)
				{
					out_msg.writeByte(lastLineFreeSpin[k]);
				}
			}
			else
			{
				// Normal spin: active toggles are listed in index order into slotMachineLineBet,
				// whose size was set to the active count when the pick popup closed or by the
				// twenty-line defaults.
				int picked = 0;
				for (int l = 0; l < slotMachineLineBetPopUp.Length; l++)
				{
					if (slotMachineLineBetPopUp[l].activeSelf)
					{
						slotMachineLineBet[picked] = l;
						picked++;
					}
				}
				// Sends slotMachineTotalLineBet entries; if it differs from the active toggles,
				// the listed lines and the count disagree.
				out_msg.writeByte(slotMachineTotalLineBet);
				for (int m = 0; m < slotMachineTotalLineBet; m++)
				{
					out_msg.writeByte(slotMachineLineBet[m]);
				}
			}
			// Mode byte last, after the lines.
			out_msg.writeByte(slotMachinePlayReal);
			// Reply: byte face count, one byte per face, byte prize count, then per prize byte
			// line, byte face and byte total; then int win, a skipped byte, big-win byte, pot byte
			// and int free spins left.
			App.ws.send(out_msg.getReq(), delegate(InBoundMessage res)
			{
				// Clears coins left from earlier effects.
				LoadingControl.instance.delCoins(null);
				// A face count of 0 means the server did not accept the spin; slotMachineStartSpin
				// then only unblocks.
				int faceCount = res.readByte();
				if (faceCount > 0)
				{
					slotMachineAceptSpin = true;
					// Charged spin: the balance label counts down by the stake over 0.5 s right
					// away, before the columns stop.
					if (slotMachineTimesSpinFree == 0 && slotMachinePlayReal == 0 && slotMachineUserChipBlance >= slotMachineMoneyBet * slotMachineTotalLineBet)
					{
						float dir = slotMachineUserChipBlance - slotMachineMoneyBet * slotMachineTotalLineBet;
						StartCoroutine(slotMachineExchangeChipTextAfterSpin(slotMachineUserChipBlance, dir, 0.5f));
					}
				}
				else
				{
					slotMachineAceptSpin = false;
				}
				// startRow1–5 read indices 0–14, so an accepted reply is expected to carry fifteen
				// faces.
				slotMachineAfterSlotFaceIco = new int[faceCount];
				for (int j = 0; j < faceCount; j++)
				{
					slotMachineAfterSlotFaceIco[j] = res.readByte();
				}
				// The three prize arrays stay parallel: index k of each describes the same prize.
				int prizeCount = res.readByte();
				slotMachineAfterSlotPrizeLine = new int[prizeCount];
				slotMachineAfterSlotPrizeFace = new int[prizeCount];
				slotMachineAfterSlotTotal = new int[prizeCount];
				for (int k = 0; k < prizeCount; k++)
				{
					slotMachineAfterSlotPrizeLine[k] = res.readByte();
					slotMachineAfterSlotPrizeFace[k] = res.readByte();
					slotMachineAfterSlotTotal[k] = res.readByte();
				}
				// Win total shown by the count-up and copied into the big-win or pot label when
				// those flags are 1.
				slotMachineAfterTotalChip = res.readInt();
				// This byte is read and discarded so the fields after it line up.
				res.readByte();
				slotMachineWinnerBigger = res.readByte();
				slotMachineBrokeMoneyBottle = res.readByte();
				if (slotMachineWinnerBigger == 1)
				{
					slotMachineText[8].text = $"{slotMachineAfterTotalChip:0,0}";
				}
				if (slotMachineBrokeMoneyBottle == 1)
				{
					slotMachineText[9].text = $"{slotMachineAfterTotalChip:0,0}";
				}
				// The free-spin count is replaced now, before the columns stop, so the end-of-spin
				// code sees the new value.
				slotMachineTimesSpinFree = res.readInt();
				// Columns start only after the reply has been read, since they need the stored
				// faces.
				StartCoroutine(slotMachineStartSpin());
			});
		}
	}

	/// <summary>
	/// Slides the confirm panel to y 0 (open) or y 1050 (closed) over 0.3 s; it is never
	/// deactivated, only moved.
	/// </summary>
	public void _showDialog(bool isOpen)
	{
		RectTransform trans = confirmPanel.GetComponent<RectTransform>();
		// DOTween.To with getter and setter tweens anchoredPosition directly.
		DOTween.To(() => trans.anchoredPosition, delegate(Vector2 x)
		{
			trans.anchoredPosition = x;
		}, new Vector2(0f, isOpen ? 0 : 1050), 0.3f);
	}

	/// <summary>
	/// OK action of the not-enough-chips dialog. Without a phone number it switches to the
	/// verification prompt; otherwise it opens recharge.
	/// </summary>
	public void _showLogicWhenNotEnough()
	{
		_showDialog(isOpen: false);
		// An empty phone number sends the player to verification instead of recharge.
		if (CPlayer.phoneNumber.Equals(string.Empty))
		{
			StartCoroutine(_doAuthen());
			return;
		}
		// Both remaining outcomes open the recharge scene with the same argument.
		if (!CPlayer.shouldShowRefine.Equals("1"))
		{
			LoadingControl.instance.showRechargeScene(true);
			return;
		}
		LoadingControl.instance.showRechargeScene(true);
	}

	/// <summary>
	/// Waits 0.5 s for the closing slide, reopens the dialog with verification text and points
	/// okButton at an SMS message.
	/// </summary>
	private IEnumerator _doAuthen()
	{
		yield return new WaitForSeconds(0.5f);
		_showDialog(isOpen: true);
		confirmText.text = "- Xác thực số điện thoại để bảo mật tài khoản và kích hoạt VIP\n- Tặng ngay 2000 Chip sau khi xác thực thành công\n- Nhận miễn phí VQMM hàng ngày\n(*)Phí: 1000 vnđ";
		okButton.onClick.RemoveAllListeners();
		okButton.onClick.AddListener(delegate
		{
			// Flag for other screens to reload the phone number after the player returns.
			CPlayer.needRetryToLoadPhone = true;
			// Opens the device's SMS composer with a prefilled body ending in the player id.
			string url = "sms:7069?body=CGV XT " + CPlayer.id;
			Application.OpenURL(url);
		});
	}

	/// <summary>
	/// After 0.5 s starts the five columns 0.3 s apart if the spin was accepted; otherwise only
	/// releases the spin block.
	/// </summary>
	private IEnumerator slotMachineStartSpin()
	{
		// Each column then takes 0.5 + 2 + 0.1 + 0.1 + 0.1 + 0.1 = 2.9 s, so the fifth stops about
		// 0.5 + 1.2 + 2.9 = 4.6 s after the reply.
		yield return new WaitForSeconds(0.5f);
		if (slotMachineAceptSpin)
		{
			// Columns 2–5 are started by name through Invoke, so the startRow method names must
			// stay unchanged.
			startRow1();
			Invoke("startRow2", 0.3f);
			Invoke("startRow3", 0.6f);
			Invoke("startRow4", 0.9f);
			Invoke("startRow5", 1.2f);
			slotMachineAceptSpin = false;
		}
		else
		{
			// Rejected spin: the block is released so the player can try again.
			slotMachineSpinBlock = false;
		}
	}

	/// <summary>
	/// Appends eighteen cells to column 0: fifteen random ones to scroll past, then three carrying
	/// the result. After the spin only the last three remain, so child 0 shows face[2], child 1
	/// face[1] and child 2 face[0].
	/// </summary>
	public void startRow1()
	{
		System.Random rdn = new System.Random();
		RectTransform rtf = slotMachineContentPanel[0].GetComponent<RectTransform>();
		// The list index, not the loop order, chooses the sprite set: bet 100, bet 1000, or any
		// other bet uses the 10000 set.
		for (int i = 0; i < 18; i++)
		{
			// Result cells go in reverse, face[2] first, so the final child order is face[2],
			// face[1], face[0].
			if (i == 15)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[0].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[2] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[2] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[2] - 1];
				}
				// The name comes from the bet-100 sprite at the same index whatever set is shown,
				// so cell names stay comparable across bet levels.
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[2] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
				// continue skips the checks below; i 16 and 17 fall through the else-if chain
				// instead.
				continue;
			}
			// Second result cell of the column.
			if (i == 16)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[0].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[1] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[1] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[1] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[1] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else if (i == 17)
			{
				// Last cell added, so it ends as child 2 once the older cells are removed.
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[0].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[0] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[0] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[0] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[0] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else
			{
				// Filler cells get no name; they are destroyed when the column stops, so nothing
				// parses it.
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[0].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[rdn.Next(slotMachineFaceSlot1000.Length)];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[rdn.Next(slotMachineFaceSlot10000.Length)];
				}
				slotMachineSlotCloneRow.SetActive(value: true);
			}
		}
		// The tween chain for column 1 starts once all its cells exist.
		StartCoroutine(slotMachineSpin(rtf, 1));
	}

	/// <summary>
	/// Same as startRow1 for column 2, using faces 3–5: child 0 ends on face[5], child 2 on
	/// face[3].
	/// </summary>
	public void startRow2()
	{
		System.Random rdn = new System.Random();
		RectTransform rtf = slotMachineContentPanel[1].GetComponent<RectTransform>();
		for (int i = 0; i < 18; i++)
		{
			if (i == 15)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[1].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[5] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[5] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[5] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[5] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
				continue;
			}
			if (i == 16)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[1].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[4] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[4] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[4] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[4] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else if (i == 17)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[1].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[3] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[3] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[3] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[3] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[1].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[rdn.Next(slotMachineFaceSlot1000.Length)];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[rdn.Next(slotMachineFaceSlot10000.Length)];
				}
				slotMachineSlotCloneRow.SetActive(value: true);
			}
		}
		StartCoroutine(slotMachineSpin(rtf, 2));
	}

	/// <summary>
	/// Same as startRow1 for column 3, using faces 6–8.
	/// </summary>
	public void startRow3()
	{
		System.Random rdn = new System.Random();
		RectTransform rtf = slotMachineContentPanel[2].GetComponent<RectTransform>();
		for (int i = 0; i < 18; i++)
		{
			if (i == 15)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[2].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[8] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[8] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[8] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[8] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
				continue;
			}
			if (i == 16)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[2].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[7] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[7] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[7] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[7] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else if (i == 17)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[2].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[6] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[6] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[6] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[6] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[2].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[rdn.Next(slotMachineFaceSlot1000.Length)];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[rdn.Next(slotMachineFaceSlot10000.Length)];
				}
				slotMachineSlotCloneRow.SetActive(value: true);
			}
		}
		StartCoroutine(slotMachineSpin(rtf, 3));
	}

	/// <summary>
	/// Same as startRow1 for column 4, using faces 9–11.
	/// </summary>
	public void startRow4()
	{
		System.Random rdn = new System.Random();
		RectTransform rtf = slotMachineContentPanel[3].GetComponent<RectTransform>();
		for (int i = 0; i < 18; i++)
		{
			if (i == 15)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[3].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[11] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[11] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[11] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[11] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
				continue;
			}
			if (i == 16)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[3].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[10] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[10] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[10] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[10] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else if (i == 17)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[3].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[9] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[9] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[9] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[9] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[3].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[rdn.Next(slotMachineFaceSlot1000.Length)];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[rdn.Next(slotMachineFaceSlot10000.Length)];
				}
				slotMachineSlotCloneRow.SetActive(value: true);
			}
		}
		StartCoroutine(slotMachineSpin(rtf, 4));
	}

	/// <summary>
	/// Same as startRow1 for column 5, using faces 12–14. Its stop triggers the result handling.
	/// </summary>
	public void startRow5()
	{
		System.Random rdn = new System.Random();
		RectTransform rtf = slotMachineContentPanel[4].GetComponent<RectTransform>();
		for (int i = 0; i < 18; i++)
		{
			if (i == 15)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[4].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[14] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[14] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[14] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[14] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
				continue;
			}
			if (i == 16)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[4].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[13] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[13] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[13] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[13] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else if (i == 17)
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[4].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[slotMachineAfterSlotFaceIco[12] - 1];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[slotMachineAfterSlotFaceIco[12] - 1];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[slotMachineAfterSlotFaceIco[12] - 1];
				}
				slotMachineSlotCloneRow.name = Regex.Match(slotMachineFaceSlot[slotMachineAfterSlotFaceIco[12] - 1].ToString(), "\\d+").Value;
				slotMachineSlotCloneRow.SetActive(value: true);
			}
			else
			{
				slotMachineSlotCloneRow = UnityEngine.Object.Instantiate(slotMachineSlotElement, slotMachineContentPanel[4].transform, worldPositionStays: false);
				if (slotMachineMoneyBet == 100)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot[rdn.Next(slotMachineFaceSlot.Length)];
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot1000[rdn.Next(slotMachineFaceSlot1000.Length)];
				}
				else
				{
					slotMachineSlotCloneRow.GetComponent<Image>().sprite = slotMachineFaceSlot10000[rdn.Next(slotMachineFaceSlot10000.Length)];
				}
				slotMachineSlotCloneRow.SetActive(value: true);
			}
		}
		StartCoroutine(slotMachineSpin(rtf, 5));
	}

	/// <summary>
	/// Resets every effect from a previous spin: hides winner overlays, turns off highlight
	/// children and restores colour and rotation of all cells. Run before every spin and bet-level
	/// change.
	/// </summary>
	public void slotMachineStopAllEffect()
	{
		// Stops every coroutine on this object, including chat polling, the wobbles and pending
		// hides; polling is restarted right after.
		StopAllCoroutines();
		// A single polling loop is left running after the reset.
		StartCoroutine(slotMachineGetMoreChat());
		for (int i = 0; i < slotMachinePointLineWinner.Length; i++)
		{
			slotMachinePointLineWinner[i].SetActive(value: false);
		}
		// Loops over column 0's child count and uses the same index in the other columns, so all
		// columns are expected to hold the same number of cells.
		for (int j = 0; j < slotMachineContentPanel[0].transform.childCount; j++)
		{
			slotMachineContentPanel[0].transform.GetChild(j).GetChild(0).gameObject.SetActive(value: false);
			slotMachineContentPanel[0].transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[0].transform.GetChild(j).transform.eulerAngles = Vector3.zero;
			slotMachineContentPanel[1].transform.GetChild(j).GetChild(0).gameObject.SetActive(value: false);
			slotMachineContentPanel[1].transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[1].transform.GetChild(j).transform.eulerAngles = Vector3.zero;
			slotMachineContentPanel[2].transform.GetChild(j).GetChild(0).gameObject.SetActive(value: false);
			slotMachineContentPanel[2].transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[2].transform.GetChild(j).transform.eulerAngles = Vector3.zero;
			slotMachineContentPanel[3].transform.GetChild(j).GetChild(0).gameObject.SetActive(value: false);
			slotMachineContentPanel[3].transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[3].transform.GetChild(j).transform.eulerAngles = Vector3.zero;
			slotMachineContentPanel[4].transform.GetChild(j).GetChild(0).gameObject.SetActive(value: false);
			slotMachineContentPanel[4].transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[4].transform.GetChild(j).transform.eulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// Moves one column with nested tweens: up 20 units, down to y −4000, bounce to −3990 and back,
	/// then hands the column to slotMachineChangePivotDeleteSlot. The coroutine itself ends at
	/// once; the tweens carry on.
	/// </summary>
	private IEnumerator slotMachineSpin(RectTransform rtf, int row)
	{
		// Every tween reads the current anchoredPosition when it starts, so each step continues
		// from where the last one stopped.
		DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
		{
			rtf.anchoredPosition = x;
		}, new Vector2(rtf.anchoredPosition.x, rtf.anchoredPosition.y + 20f), slotMachineTimeDelayMoveIn).OnComplete(delegate
		{
			// Only the first column plays the spin sound, so it plays once per spin.
			if (row == 1)
			{
				LoadingControl.playSound("slot_turn");
			}
			// The long run to −4000 is what scrolls the filler cells past the frame.
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, new Vector2(rtf.anchoredPosition.x, -4000f), slotMachineTimeMoveIn).OnComplete(delegate
			{
				// Small bounce at the end of the run.
				DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
				{
					rtf.anchoredPosition = x;
				}, new Vector2(rtf.anchoredPosition.x, -3990f), slotMachineTimeStopIn).OnComplete(delegate
				{
					DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
					{
						rtf.anchoredPosition = x;
					}, new Vector2(rtf.anchoredPosition.x, -4000f), slotMachineTimeStopIn).OnComplete(delegate
					{
						// Cleanup and, for column 5, the result handling run only after the last
						// bounce finishes.
						StartCoroutine(slotMachineChangePivotDeleteSlot(rtf, row));
					});
				});
			});
		});
		// All work is queued in the tween callbacks.
		yield break;
	}

	/// <summary>
	/// Resets a stopped column: moves it and pins the top pivot, deletes all but the last three
	/// cells, then restores the bottom pivot. On column 5 it also shows every result of the spin
	/// and can start the next auto spin.
	/// </summary>
	private IEnumerator slotMachineChangePivotDeleteSlot(RectTransform rtf, int row)
	{
		// Short pause so the last tween frame is drawn before the jump.
		yield return new WaitForSeconds(0.1f);
		// Fixed position and top pivot keep the last three cells in place while the cells above
		// them are removed.
		rtf.anchoredPosition = new Vector2(rtf.anchoredPosition.x, 621.5369f);
		rtf.pivot = new Vector2(0.5f, 1f);
		if (row == 1)
		{
			LoadingControl.playSound("slot_stop_a_row");
			// Example: 3 old + 18 new = 21 children; counting down from 17 to 0 removes 18 and
			// keeps children 18–20, the three result cells. Destroy takes effect at the end of the
			// frame, so the indices stay valid during the loop.
			for (int j = slotMachineContentPanel[0].transform.childCount - 4; j >= 0; j--)
			{
				UnityEngine.Object.Destroy(slotMachineContentPanel[0].transform.GetChild(j).gameObject);
			}
		}
		else if (row == 2)
		{
			LoadingControl.playSound("slot_stop_a_row");
			for (int k = slotMachineContentPanel[1].transform.childCount - 4; k >= 0; k--)
			{
				UnityEngine.Object.Destroy(slotMachineContentPanel[1].transform.GetChild(k).gameObject);
			}
		}
		else if (row == 3)
		{
			LoadingControl.playSound("slot_stop_a_row");
			for (int l = slotMachineContentPanel[2].transform.childCount - 4; l >= 0; l--)
			{
				UnityEngine.Object.Destroy(slotMachineContentPanel[2].transform.GetChild(l).gameObject);
			}
		}
		else if (row == 4)
		{
			LoadingControl.playSound("slot_stop_a_row");
			for (int m = slotMachineContentPanel[3].transform.childCount - 4; m >= 0; m--)
			{
				UnityEngine.Object.Destroy(slotMachineContentPanel[3].transform.GetChild(m).gameObject);
			}
		}
		else if (row == 5)
		{
			LoadingControl.playSound("slot_stop_a_row");
			for (int n = slotMachineContentPanel[4].transform.childCount - 4; n >= 0; n--)
			{
				UnityEngine.Object.Destroy(slotMachineContentPanel[4].transform.GetChild(n).gameObject);
			}
		}
		// The removed cells leave only after this wait, so child indices 0–2 name the result cells
		// from here on.
		yield return new WaitForSeconds(0.1f);
		// Fixed position with bottom pivot, the layout the next spin starts from.
		rtf.anchoredPosition = new Vector2(rtf.anchoredPosition.x, -2.661133f);
		rtf.pivot = new Vector2(0.5f, 0f);
		// Columns 1–4 stop here; column 5 starts last and all take the same time, so it is the
		// last to stop.
		if (row != 5)
		{
			yield break;
		}
		// Big-win popup only when the pot did not also break; the pot popup takes precedence.
		if (slotMachineWinnerBigger == 1 && slotMachineBrokeMoneyBottle != 1)
		{
			LoadingControl.playSound("slot_big_win");
			slotMachineShowWinnerBigger(open: true);
		}
		if (slotMachineBrokeMoneyBottle == 1)
		{
			LoadingControl.playSound("slot_explore");
			slotMachinbeShowBrokeMoneyBottle(open: true);
		}
		// Remaining free spins trigger a refresh of the saved lines and pot without resetting the
		// selection.
		if (slotMachineTimesSpinFree > 0)
		{
			slotMachineGetInfoDetail(start: false);
		}
		// Shows the count from the spin reply.
		slotMachineText[6].text = slotMachineTimesSpinFree.ToString();
		// A win counts up label 4 and then the balance; no win shows the fail popup for 2 s and
		// moves the balance label to CPlayer.chipBalance.
		if (slotMachineAfterTotalChip > 0)
		{
			StartCoroutine(slotMachineExchangeWinnerChip(slotMachineAfterTotalChip, 1f));
		}
		else
		{
			// slotMachineCloseFail hides the fail popup again after 2 s.
			slotMachinePopupFail.SetActive(value: true);
			StartCoroutine(slotMachineCloseFail());
			slotMachineText[4].text = 0.ToString();
			// The target balance comes from CPlayer.chipBalance, set outside this class.
			StartCoroutine(slotMachineExchangeChipText(slotMachineUserChipBlance, CPlayer.chipBalance, 1f));
		}
		// All paying lines flash together first, without cell highlights (perLine false); prize
		// lines are 0-based, hence + 1.
		for (int i = 0; i < slotMachineAfterSlotPrizeLine.Length; i++)
		{
			slotMachineShowLineWinner(slotMachineAfterSlotPrizeLine[i] + 1, perLine: false, slotMachineAfterSlotPrizeFace[i]);
		}
		// Gives the flashes and counters time to finish before the free-spin state and the replay.
		yield return new WaitForSeconds(2.5f);
		// Free spins in mode 0: the free-spin animator is enabled and the saved lines are switched
		// back on.
		if (slotMachineTimesSpinFree > 0 && slotMachinePlayReal == 0)
		{
			// Bet 100 and bet 10000 set "Free100" to true; any other level sets it to false.
			if (slotMachineMoneyBet == 100)
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: true);
			}
			else if (slotMachineMoneyBet == 10000)
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: true);
			}
			else
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: false);
			}
			// lastLineFreeSpin is expected to be set whenever free spins are above 0; each entry
			// indexes a toggle.
			for (int i = 0; i < lastLineFreeSpin.Length; i++)
			{
				slotMachineLineBetPopUp[lastLineFreeSpin[i]].SetActive(value: true);
			}
		}
		else if (slotMachineTimesSpinFree == 0)
		{
			// With no free spins left the animator is turned off; the state stays when free spins
			// remain in mode 1.
			slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = false;
		}
		// The one-by-one replay is skipped during auto spin so the next spin starts sooner.
		if (!slotMachineAutoSpinValue)
		{
			// Each prize line shows with its cell highlights for slotMachineTimeToHideLineAndIcon
			// seconds before the next one.
			for (int j = 0; j < slotMachineAfterSlotPrizeLine.Length; j++)
			{
				slotMachineShowLineWinner(slotMachineAfterSlotPrizeLine[j] + 1, perLine: true, slotMachineAfterSlotPrizeFace[j]);
				yield return new WaitForSeconds(slotMachineTimeToHideLineAndIcon);
				// After the last prize line of a first visitor's spin the mode switches to 0. With
				// no prize lines this loop does not run and the switch waits.
				if (j == slotMachineAfterSlotPrizeLine.Length - 1 && slotMachineNewUser == 1)
				{
					slotMachineNewUser = 0;
					slotMachinePlayReal = 0;
					slotMachineText[7].text = "CHƠI THỬ";
					slotMachinePlayImage.sprite = slotMachinePlayTrialImage;
					slotMachinePlayImage.DOKill();
					slotMachinePlayImage.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					slotMachinePopupNotify.SetActive(value: true);
					slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thật.";
					Invoke("slotMachineClosePopup", 2f);
				}
			}
		}
		// Refreshes the glory board after every spin.
		StartCoroutine(slotMachineGetGlory());
		// Undoes the grey dimming on children 0–2 of every column.
		for (int i = 0; i < 5; i++)
		{
			slotMachineContentPanel[i].transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[i].transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineContentPanel[i].transform.GetChild(2).gameObject.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
		// The block is released here, before the auto-spin wait, so the next start is not refused.
		slotMachineSpinBlock = false;
		// Total pause of 2 s before auto spin calls slotMachineStart again.
		yield return new WaitForSeconds(1f);
		if (row == 5 && slotMachineAutoSpinValue)
		{
			// row is always 5 at this point, so auto spin alone decides the restart.
			yield return new WaitForSeconds(1f);
			slotMachineStart();
		}
	}

	/// <summary>
	/// Hides the fail popup 2 s after it was shown.
	/// </summary>
	private IEnumerator slotMachineCloseFail()
	{
		yield return new WaitForSeconds(2f);
		slotMachinePopupFail.SetActive(value: false);
	}

	/// <summary>
	/// After 0.5 s counts the balance label from source to dir over time seconds, then releases the
	/// spin block and stores dir as the displayed balance.
	/// </summary>
	private IEnumerator slotMachineExchangeChipText(float source, float dir, float time)
	{
		// The delay lets the win count-up be seen before the balance moves.
		yield return new WaitForSeconds(0.5f);
		// Coins fly from the line area only for a win in mode 0.
		if (slotMachineAfterTotalChip > 0 && slotMachinePlayReal == 0)
		{
			LoadingControl.flyCoins("line", 20, slotMachineCoinPostLine, slotMachineCoinEndLine, 0f, 0f, null);
		}
		// Example: 5,000 → 7,000 over 1 s shows 6,000 halfway.
		float rate = 1f / time;
		float val = 0f;
		while (val < 1f)
		{
			val += Time.deltaTime * rate;
			float chip = Mathf.Lerp(source, dir, val);
			// "0,0" writes at least two digits, so values at or below 0 show a literal "0".
			slotMachineText[0].text = ((chip > 0f) ? $"{chip:0,0}" : "0");
			yield return null;
		}
		// Releases the block again; it is already false by the time the end-of-spin handling
		// reaches this.
		slotMachineSpinBlock = false;
		slotMachineUserChipBlance = dir;
	}

	/// <summary>
	/// Same count as slotMachineExchangeChipText without the delay and coins; used to show the
	/// stake being taken right after the reply.
	/// </summary>
	private IEnumerator slotMachineExchangeChipTextAfterSpin(float source, float dir, float time)
	{
		float rate = 1f / time;
		float val = 0f;
		while (val < 1f)
		{
			val += Time.deltaTime * rate;
			float chip = Mathf.Lerp(source, dir, val);
			slotMachineText[0].text = ((chip > 0f) ? $"{chip:0,0}" : "0");
			yield return null;
		}
		// The displayed balance becomes dir, which the next stake check compares against.
		slotMachineUserChipBlance = dir;
	}

	/// <summary>
	/// Counts the win label from 0 to dir over time seconds while it shrinks from 5× to normal
	/// size, then starts the balance count-up to CPlayer.chipBalance.
	/// </summary>
	private IEnumerator slotMachineExchangeWinnerChip(float dir, float time)
	{
		LoadingControl.playSound("slot_win");
		float rate = 1f / time;
		float val = 0f;
		while (val < 1f)
		{
			val += Time.deltaTime * rate;
			float winChip = Mathf.Lerp(0f, dir, val);
			slotMachineText[4].text = $"{winChip:0,0}";
			// Scale and number share val, so the label settles at 1× exactly when the count
			// reaches dir.
			slotMachineText[4].rectTransform.localScale = Vector3.Lerp(new Vector3(5f, 5f, 5f), Vector3.one, val);
			yield return null;
		}
		// The balance count starts only after the win count ends.
		StartCoroutine(slotMachineExchangeChipText(slotMachineUserChipBlance, CPlayer.chipBalance, 1f));
	}

	/// <summary>
	/// Toggles auto spin and its button; refused in mode 1, where the notice shows instead.
	/// </summary>
	public void slotMachineAutoSpin()
	{
		if (slotMachinePlayReal == 1)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thử nên không sử dụng được chức năng này.";
			Invoke("slotMachineClosePopup", 2f);
			return;
		}
		// Turning it off takes effect at the end of the current spin, when the restart check reads
		// it.
		slotMachineAutoSpinValue = !slotMachineAutoSpinValue;
		if (slotMachineAutoSpinValue)
		{
			slotMachineAutoSpinImage.sprite = slotMachineAutoSpinActive;
			slotMachineText[10].text = "HỦY";
		}
		else
		{
			slotMachineAutoSpinImage.sprite = slotMachineAutoSpinNonActive;
			slotMachineText[10].text = "TỰ QUAY";
		}
	}

	/// <summary>
	/// Opens or closes the line popup. Closing counts the active toggles, sizes slotMachineLineBet
	/// to match and updates the line and stake labels.
	/// </summary>
	public void slotMachineShowPopUpPickLine(bool open)
	{
		RectTransform rtf = slotMachinePopUpPickLine.GetComponent<RectTransform>();
		// Opening is refused while free spins remain, except for a first visitor whose key is
		// still 0.
		if (open)
		{
			if (slotMachineTimesSpinFree > 0 && PlayerPrefs.GetInt("NewPlayerSlotMachine") == 1)
			{
				slotMachinePopupNotify.SetActive(value: true);
				slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn còn lượt quay miễn phí, vui lòng quay hết.";
				Invoke("slotMachineClosePopup", 2f);
				return;
			}
			slotMachineText[4].text = 0.ToString();
			slotMachineBlackPanel.SetActive(value: true);
			slotMachinePopUpPickLine.SetActive(value: true);
			// Slides the popup to 0 over 0.35 s; the tutorial hints switch only after the slide
			// completes.
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, Vector2.zero, 0.35f).OnComplete(delegate
			{
				// First visit: the line hints give way to the pick hints.
				if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
				{
					slotMachineNewUserLine[0].SetActive(value: false);
					slotMachineNewUserLine[1].SetActive(value: false);
					slotMachineNewUserLine[2].SetActive(value: false);
					slotMachineNewUserPickLine[0].SetActive(value: true);
					slotMachineNewUserPickLine[1].SetActive(value: true);
					slotMachineNewUserPickLine[2].SetActive(value: true);
				}
			});
		}
		else
		{
			// First visit: the close hints give way to the spin hints.
			if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
			{
				slotMachineNewUserClosePickLine[0].SetActive(value: false);
				slotMachineNewUserClosePickLine[1].SetActive(value: false);
				slotMachineNewUserSpin[0].SetActive(value: true);
				slotMachineNewUserSpin[1].SetActive(value: true);
			}
			// Example: seven active toggles at bet 1,000 give line label 7 and stake "7,000". The
			// new array is filled only when a spin is sent.
			int lineCount = 0;
			for (int i = 0; i < slotMachineLineBetPopUp.Length; i++)
			{
				if (slotMachineLineBetPopUp[i].activeSelf)
				{
					lineCount++;
				}
			}
			// This count is what slotMachineStart sends as the line total.
			slotMachineTotalLineBet = lineCount;
			slotMachineLineBet = new int[lineCount];
			slotMachineText[3].text = lineCount.ToString();
			App.trace("Tong dong chon: " + lineCount);
			slotMachineBlackPanel.SetActive(value: false);
			// Slides up to y 960 and deactivates the popup only when the slide completes.
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, new Vector2(0f, 960f), 0.35f).OnComplete(delegate
			{
				slotMachinePopUpPickLine.SetActive(value: false);
			});
			// A stake of 0 is written as "0" because the grouped pattern would give "00".
			if (slotMachineTotalLineBet == 0)
			{
				slotMachineText[5].text = 0.ToString();
			}
			else
			{
				slotMachineText[5].text = $"{slotMachineMoneyBet * slotMachineTotalLineBet:0,0}";
			}
		}
	}

	/// <summary>
	/// Stores the on/off wish for the next slotMachineShowLineActiveNumberPopUp call.
	/// </summary>
	public void slotMachineShowLineActivePopUp(bool open)
	{
		slotMachineOpenLineActive = open;
	}

	/// <summary>
	/// Applies the stored wish to line line (1-based) in mode 0: toggles
	/// slotMachineLineBetPopUp[line − 1] and restyles its marker for the bet level. In mode 1 only
	/// a notice shows and the flag is left as it was.
	/// </summary>
	public void slotMachineShowLineActiveNumberPopUp(int line)
	{
		// Only mode 0 can change lines here.
		if (slotMachinePlayReal == 0)
		{
			if (slotMachineOpenLineActive)
			{
				// Turning on: active sprite with dark text at bet 100, white text at the other
				// levels.
				slotMachineLineBetPopUp[line - 1].SetActive(value: true);
				if (slotMachineMoneyBet == 100)
				{
					if (line < 11)
					{
						slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineLineLeftActive;
						slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
					else
					{
						slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineLineRightActive;
						slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineAcitve1000;
					slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineAcitve10000;
					slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
			else
			{
				slotMachineLineBetPopUp[line - 1].SetActive(value: false);
				if (slotMachineMoneyBet == 100)
				{
					if (line < 11)
					{
						slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineLineLeftNonActive;
						slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineLineRightNonActive;
						slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineNonActive1000;
					slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLine[line - 1].GetComponent<Image>().sprite = slotMachineNonActive10000;
					slotMachineLine[line - 1].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
			// Flag is cleared so the next call turns the line off unless the wish is set again
			// first.
			slotMachineOpenLineActive = false;
		}
		else
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thử,không được chọn dòng.";
			Invoke("slotMachineClosePopup", 2f);
		}
	}

	/// <summary>
	/// Preset selections for the line popup: "even", "odd", "all" and "cancel". Only toggles and
	/// markers change; the line count and stake are recalculated when the popup closes.
	/// </summary>
	public void slotMachineShowLineActivePick(string type)
	{
		// Blocked only in mode 1 after the first visit, so the tutorial can pick lines in mode 1.
		if (slotMachinePlayReal != 0 && PlayerPrefs.GetInt("NewPlayerSlotMachine") != 0)
		{
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn đang ở chế độ chơi thử,không được chọn dòng.";
			Invoke("slotMachineClosePopup", 2f);
			return;
		}
		// An unknown type matches no case and changes nothing.
		switch (type)
		{
		case "even":
		{
			for (int j = 0; j < slotMachineLineBetPopUp.Length; j++)
			{
				if (j % 2 == 1)
				{
					slotMachineLineBetPopUp[j].SetActive(value: true);
					if (slotMachineMoneyBet == 100)
					{
						if (j < 10)
						{
							slotMachineLine[j].GetComponent<Image>().sprite = slotMachineLineLeftActive;
							slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
						}
						else
						{
							slotMachineLine[j].GetComponent<Image>().sprite = slotMachineLineRightActive;
							slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
						}
					}
					else if (slotMachineMoneyBet == 1000)
					{
						slotMachineLine[j].GetComponent<Image>().sprite = slotMachineAcitve1000;
						slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[j].GetComponent<Image>().sprite = slotMachineAcitve10000;
						slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
				else
				{
					slotMachineLineBetPopUp[j].SetActive(value: false);
					if (slotMachineMoneyBet == 100)
					{
						if (j < 10)
						{
							slotMachineLine[j].GetComponent<Image>().sprite = slotMachineLineLeftNonActive;
							slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
						}
						else
						{
							slotMachineLine[j].GetComponent<Image>().sprite = slotMachineLineRightNonActive;
							slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
						}
					}
					else if (slotMachineMoneyBet == 1000)
					{
						slotMachineLine[j].GetComponent<Image>().sprite = slotMachineNonActive1000;
						slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[j].GetComponent<Image>().sprite = slotMachineNonActive10000;
						slotMachineLine[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
			}
			break;
		}
		case "odd":
		{
			for (int k = 0; k < slotMachineLineBetPopUp.Length; k++)
			{
				if (k % 2 == 0)
				{
					slotMachineLineBetPopUp[k].SetActive(value: true);
					if (slotMachineMoneyBet == 100)
					{
						if (k < 10)
						{
							slotMachineLine[k].GetComponent<Image>().sprite = slotMachineLineLeftActive;
							slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
						}
						else
						{
							slotMachineLine[k].GetComponent<Image>().sprite = slotMachineLineRightActive;
							slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
						}
					}
					else if (slotMachineMoneyBet == 1000)
					{
						slotMachineLine[k].GetComponent<Image>().sprite = slotMachineAcitve1000;
						slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[k].GetComponent<Image>().sprite = slotMachineAcitve10000;
						slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
				else
				{
					slotMachineLineBetPopUp[k].SetActive(value: false);
					if (slotMachineMoneyBet == 100)
					{
						if (k < 10)
						{
							slotMachineLine[k].GetComponent<Image>().sprite = slotMachineLineLeftNonActive;
							slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
						}
						else
						{
							slotMachineLine[k].GetComponent<Image>().sprite = slotMachineLineRightNonActive;
							slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
						}
					}
					else if (slotMachineMoneyBet == 1000)
					{
						slotMachineLine[k].GetComponent<Image>().sprite = slotMachineNonActive1000;
						slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[k].GetComponent<Image>().sprite = slotMachineNonActive10000;
						slotMachineLine[k].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
			}
			break;
		}
		case "all":
		{
			// First visit: the pick hints give way to the close hints.
			if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
			{
				slotMachineNewUserPickLine[0].SetActive(value: false);
				slotMachineNewUserPickLine[1].SetActive(value: false);
				slotMachineNewUserPickLine[2].SetActive(value: false);
				slotMachineNewUserClosePickLine[0].SetActive(value: true);
				slotMachineNewUserClosePickLine[1].SetActive(value: true);
			}
			// Selects all twenty toggles.
			for (int i = 0; i < slotMachineLineBetPopUp.Length; i++)
			{
				slotMachineLineBetPopUp[i].SetActive(value: true);
				if (slotMachineMoneyBet == 100)
				{
					if (i < 10)
					{
						slotMachineLine[i].GetComponent<Image>().sprite = slotMachineLineLeftActive;
						slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
					else
					{
						slotMachineLine[i].GetComponent<Image>().sprite = slotMachineLineRightActive;
						slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
					}
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineLine[i].GetComponent<Image>().sprite = slotMachineAcitve1000;
					slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLine[i].GetComponent<Image>().sprite = slotMachineAcitve10000;
					slotMachineLine[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
			break;
		}
		case "cancel":
		{
			// Clears all twenty; closing the popup then gives 0 lines, which slotMachineStart
			// refuses without free spins.
			for (int l = 0; l < slotMachineLineBetPopUp.Length; l++)
			{
				slotMachineLineBetPopUp[l].SetActive(value: false);
				if (slotMachineMoneyBet == 100)
				{
					if (l < 10)
					{
						slotMachineLine[l].GetComponent<Image>().sprite = slotMachineLineLeftNonActive;
						slotMachineLine[l].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
					else
					{
						slotMachineLine[l].GetComponent<Image>().sprite = slotMachineLineRightNonActive;
						slotMachineLine[l].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					}
				}
				else if (slotMachineMoneyBet == 1000)
				{
					slotMachineLine[l].GetComponent<Image>().sprite = slotMachineNonActive1000;
					slotMachineLine[l].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLine[l].GetComponent<Image>().sprite = slotMachineNonActive10000;
					slotMachineLine[l].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Opens or closes the history popup. Opening removes old rows, slides the popup in and, once
	/// the slide ends, requests SLOT_MACHINE.GET_HISTORY to build the rows.
	/// </summary>
	public void slotMachineShowHistory(bool open)
	{
		RectTransform rtf = slotMachinePopupHistory.GetComponent<RectTransform>();
		if (open)
		{
			// Keeps the first two children of the row container and deletes the rest immediately,
			// so counts stay correct right away.
			for (int i = slotMachineHistoryElement.transform.parent.GetChildCount() - 1; i > 1; i--)
			{
				UnityEngine.Object.DestroyImmediate(slotMachineHistoryElement.transform.parent.GetChild(i).gameObject);
			}
			// The black panel goes up with the popup and comes down when it closes.
			slotMachinePopupHistory.SetActive(value: true);
			slotMachineBlackPanel.SetActive(value: true);
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, Vector2.zero, 0.35f).OnComplete(delegate
			{
				// The request is sent only after the slide completes.
				OutBounMessage req_history = new OutBounMessage("SLOT_MACHINE.GET_HISTORY");
				req_history.addHead();
				App.ws.send(req_history.getReq(), delegate(InBoundMessage res)
				{
					// Reply: a byte count, then per row one int and four strings.
					int count = res.readByte();
					for (int j = 0; j < count; j++)
					{
						// Rows alternate between the plain and the coloured template.
						if (j % 2 == 0)
						{
							GameObject historyRow = UnityEngine.Object.Instantiate(slotMachineHistoryElement, slotMachineHistoryElement.transform.parent, worldPositionStays: false);
							elementSlotMachineTextHistory = historyRow.GetComponentsInChildren<Text>();
							historyRow.SetActive(value: true);
						}
						else
						{
							GameObject historyRow = UnityEngine.Object.Instantiate(slotMachineHistoryElementColor, slotMachineHistoryElement.transform.parent, worldPositionStays: false);
							elementSlotMachineTextHistory = historyRow.GetComponentsInChildren<Text>();
							historyRow.SetActive(value: true);
						}
						// Each row template needs at least five Text children, filled in reply
						// order.
						elementSlotMachineTextHistory[0].text = res.readInt().ToString();
						elementSlotMachineTextHistory[1].text = res.readString();
						elementSlotMachineTextHistory[2].text = res.readString();
						elementSlotMachineTextHistory[3].text = res.readString();
						elementSlotMachineTextHistory[4].text = res.readString();
					}
				});
			});
			return;
		}
		// Closing slides up to y 960 and deactivates the popup only when the slide ends.
		slotMachineBlackPanel.SetActive(value: false);
		DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
		{
			rtf.anchoredPosition = x;
		}, new Vector2(0f, 960f), 0.35f).OnComplete(delegate
		{
			slotMachinePopupHistory.SetActive(value: false);
		});
	}

	/// <summary>
	/// Opens or closes the bet-level popup. Free spins force it closed with a notice, and a running
	/// spin refuses with a notice.
	/// </summary>
	public void slotMachineShowValueBet(bool open)
	{
		RectTransform rtf = slotMachinePopupValueBet.GetComponent<RectTransform>();
		// Checked before open, so even an open request closes the popup while free spins remain.
		if (slotMachineTimesSpinFree > 0)
		{
			slotMachineBlackPanel.SetActive(value: false);
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, new Vector2(0f, 960f), 0.35f).OnComplete(delegate
			{
				slotMachinePopupValueBet.SetActive(value: false);
			});
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn còn lượt quay miễn phí, vui lòng quay hết.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else if (slotMachineSpinBlock)
		{
			// No change of level while a spin runs.
			slotMachinePopupNotify.SetActive(value: true);
			slotMachinePopupNotify.GetComponentInChildren<Text>().text = "Bạn phải đợi hết lượt quay mới thay đổi được mức cược.";
			Invoke("slotMachineClosePopup", 2f);
		}
		else if (open)
		{
			// First visit: the bet hint is swapped for the level hints.
			if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
			{
				slotMachineNewUserBet[1].SetActive(value: false);
				slotMachineNewUserBet[3].SetActive(value: true);
				slotMachineNewUserBet[4].SetActive(value: true);
				slotMachineNewUserBet[5].SetActive(value: true);
			}
			// Auto spin is switched off whenever the popup opens.
			slotMachineAutoSpinValue = false;
			slotMachineAutoSpinImage.sprite = slotMachineAutoSpinNonActive;
			slotMachineText[10].text = "TỰ QUAY";
			slotMachinePopupValueBet.SetActive(value: true);
			slotMachineBlackPanel.SetActive(value: true);
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, Vector2.zero, 0.35f).OnStart(delegate
			{
				// The per-level requests start as the slide begins.
				App.trace(slotMachineValueNumberBet.Length.ToString());
				StartCoroutine(slotMachineGetValueBet());
			});
		}
		else
		{
			// Closing refreshes the stake label for the current bet and line count.
			if (slotMachineTotalLineBet == 0)
			{
				slotMachineText[5].text = 0.ToString();
			}
			else
			{
				slotMachineText[5].text = $"{slotMachineMoneyBet * slotMachineTotalLineBet:0,0}";
			}
			slotMachineBlackPanel.SetActive(value: false);
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, new Vector2(0f, 960f), 0.35f).OnComplete(delegate
			{
				slotMachinePopupValueBet.SetActive(value: false);
			});
		}
	}

	/// <summary>
	/// Requests GET_INFO_DETAIL once per bet level, 0.1 s apart, filling the per-level caches and
	/// popup labels. The caches are replaced each time, so they hold zeros until each reply
	/// arrives.
	/// </summary>
	private IEnumerator slotMachineGetValueBet()
	{
		// All three caches are sized to the level count before any reply can write into them.
		slotMachineValueMoneyBottlePopUp = new int[slotMachineValueNumberBet.Length];
		slotMachineFreeSpin = new int[slotMachineValueNumberBet.Length];
		slotMachineLastState = new string[slotMachineValueNumberBet.Length];
		int i = 0;
		// The loop variable is copied into index so each reply fills the level it was sent for.
		while (i < slotMachineValueNumberBet.Length)
		{
			OutBounMessage req_info_detail = new OutBounMessage("SLOT_MACHINE.GET_INFO_DETAIL");
			req_info_detail.addHead();
			req_info_detail.writeInt(slotMachineValueNumberBet[i]);
			int index = i;
			App.ws.send(req_info_detail.getReq(), delegate(InBoundMessage res)
			{
				slotMachineFreeSpin[index] = res.readInt();
				int moneyBottle = res.readInt();
				slotMachineValueMoneyBottlePopUp[index] = moneyBottle;
				slotMachineMoneyBottleValueBet[index].text = $"{moneyBottle:0,0}";
				slotMachineLastState[index] = res.readString();
				int freeSpinBet = res.readInt();
				slotMachineValueBet[index].text = "MỨC: " + $"{slotMachineValueNumberBet[index]:0,0}";
				// A free-spin bet of 0 cancels the reported free spins for that level.
				if (freeSpinBet == 0)
				{
					slotMachineFreeSpin[index] = 0;
				}
			});
			// Requests are spaced 0.1 s apart.
			yield return new WaitForSeconds(0.1f);
			i++;
		}
	}

	/// <summary>
	/// Switches to the bet level equal to value using the cached replies: pot, bet and free spins
	/// are applied, saved lines restored if free spins remain, the frame reskinned, and the popup
	/// closed. A value matching neither of the first two levels selects level 2.
	/// </summary>
	public void slotMachineChangeValueBet(int value)
	{
		// First visit: the level hints give way to the line hints.
		if (PlayerPrefs.GetInt("NewPlayerSlotMachine") == 0)
		{
			slotMachineNewUserBet[3].SetActive(value: false);
			slotMachineNewUserBet[4].SetActive(value: false);
			slotMachineNewUserBet[5].SetActive(value: false);
			slotMachineNewUserBet[0].SetActive(value: false);
			slotMachineNewUserBet[2].SetActive(value: false);
			slotMachineNewUserLine[0].SetActive(value: true);
			slotMachineNewUserLine[1].SetActive(value: true);
		}
		// The caches come from slotMachineGetValueBet, so they are only filled after the popup has
		// opened.
		if (value == slotMachineValueNumberBet[0])
		{
			slotMachineMoneyBottle = slotMachineValueMoneyBottlePopUp[0];
			slotMachineText[1].text = $"{slotMachineMoneyBottle:0,0}";
			slotMachineMoneyBet = slotMachineValueNumberBet[0];
			slotMachineText[2].text = $"{slotMachineMoneyBet:0,0}";
			slotMachineText[6].text = slotMachineFreeSpin[0].ToString();
			slotMachineTimesSpinFree = slotMachineFreeSpin[0];
			if (slotMachineTimesSpinFree > 0)
			{
				// Free spins at this level: the dash-separated state becomes the line list, e.g.
				// "3-7" gives [3, 7] with stake bet × 2.
				lastLineFreeSpin = slotMachineLastState[0].Split('-').Select(s => Convert.ToInt32(s)).ToArray();
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				// Level 0 sets "Free100" true, level 1 false and level 2 true, the same pairing as
				// the end of a spin.
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: true);
				slotMachineText[4].text = 0.ToString();
				slotMachineText[3].text = lastLineFreeSpin.Length.ToString();
				slotMachineText[5].text = $"{slotMachineMoneyBet * lastLineFreeSpin.Length:0,0}";
				for (int j = 0; j < slotMachineLineBetPopUp.Length; j++)
				{
					slotMachineLineBetPopUp[j].SetActive(value: false);
					slotMachineShowLineActivePopUp(open: false);
					slotMachineShowLineActiveNumberPopUp(j + 1);
				}
				for (int m = 0; m < lastLineFreeSpin.Length; m++)
				{
					slotMachineLineBetPopUp[lastLineFreeSpin[m]].SetActive(value: true);
					slotMachineShowLineActivePopUp(open: true);
					slotMachineShowLineActiveNumberPopUp(lastLineFreeSpin[m] + 1);
				}
			}
			else
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = false;
			}
			// The reskin also stops all effects and resets the win label.
			slotMachineChangeBackGround100();
		}
		else if (value == slotMachineValueNumberBet[1])
		{
			// Second level: same steps with index 1 and the 1000 reskin.
			slotMachineMoneyBottle = slotMachineValueMoneyBottlePopUp[1];
			slotMachineText[1].text = $"{slotMachineMoneyBottle:0,0}";
			slotMachineMoneyBet = slotMachineValueNumberBet[1];
			slotMachineText[2].text = $"{slotMachineMoneyBet:0,0}";
			slotMachineText[6].text = slotMachineFreeSpin[1].ToString();
			slotMachineTimesSpinFree = slotMachineFreeSpin[1];
			if (slotMachineTimesSpinFree > 0)
			{
				lastLineFreeSpin = slotMachineLastState[1].Split('-').Select(s => Convert.ToInt32(s)).ToArray();
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: false);
				slotMachineText[4].text = 0.ToString();
				slotMachineText[3].text = lastLineFreeSpin.Length.ToString();
				slotMachineText[5].text = $"{slotMachineMoneyBet * lastLineFreeSpin.Length:0,0}";
				for (int k = 0; k < slotMachineLineBetPopUp.Length; k++)
				{
					slotMachineLineBetPopUp[k].SetActive(value: false);
					slotMachineShowLineActivePopUp(open: false);
					slotMachineShowLineActiveNumberPopUp(k + 1);
				}
				for (int l = 0; l < lastLineFreeSpin.Length; l++)
				{
					slotMachineLineBetPopUp[lastLineFreeSpin[l]].SetActive(value: true);
					slotMachineShowLineActivePopUp(open: true);
					slotMachineShowLineActiveNumberPopUp(lastLineFreeSpin[l] + 1);
				}
			}
			else
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = false;
			}
			slotMachineChangeBackGround1000();
		}
		else
		{
			// Any other value: third level with index 2 and the 10000 reskin.
			slotMachineMoneyBottle = slotMachineValueMoneyBottlePopUp[2];
			slotMachineText[1].text = $"{slotMachineMoneyBottle:0,0}";
			slotMachineMoneyBet = slotMachineValueNumberBet[2];
			slotMachineText[2].text = $"{slotMachineMoneyBet:0,0}";
			slotMachineText[6].text = slotMachineFreeSpin[2].ToString();
			slotMachineTimesSpinFree = slotMachineFreeSpin[2];
			if (slotMachineTimesSpinFree > 0)
			{
				lastLineFreeSpin = slotMachineLastState[2].Split('-').Select(s => Convert.ToInt32(s)).ToArray();
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = true;
				slotMachineBgObjectImage[9].GetComponent<Animator>().SetBool("Free100", value: true);
				slotMachineText[4].text = 0.ToString();
				slotMachineText[3].text = lastLineFreeSpin.Length.ToString();
				slotMachineText[5].text = $"{slotMachineMoneyBet * lastLineFreeSpin.Length:0,0}";
				for (int n = 0; n < slotMachineLineBetPopUp.Length; n++)
				{
					slotMachineLineBetPopUp[n].SetActive(value: false);
					slotMachineShowLineActivePopUp(open: false);
					slotMachineShowLineActiveNumberPopUp(n + 1);
				}
				for (int i = 0; i < lastLineFreeSpin.Length; i++)
				{
					slotMachineLineBetPopUp[lastLineFreeSpin[i]].SetActive(value: true);
					slotMachineShowLineActivePopUp(open: true);
					slotMachineShowLineActiveNumberPopUp(lastLineFreeSpin[i] + 1);
				}
			}
			else
			{
				slotMachineBgObjectImage[9].GetComponent<Animator>().enabled = false;
			}
			slotMachineChangeBackGround10000();
		}
		// Closes the popup, which also refreshes the stake label; free spins make it close with a
		// notice.
		slotMachineShowValueBet(open: false);
	}

	/// <summary>
	/// Slides the rules popup in to 0 or out to y 960, deactivating it after the close.
	/// </summary>
	public void slotMachineShowRules(bool open)
	{
		RectTransform rtf = slotMachinePopupRules.GetComponent<RectTransform>();
		if (open)
		{
			slotMachinePopupRules.SetActive(value: true);
			slotMachineBlackPanel.SetActive(value: true);
			DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
			{
				rtf.anchoredPosition = x;
			}, Vector2.zero, 0.35f).OnComplete(delegate
			{
			});
			return;
		}
		slotMachineBlackPanel.SetActive(value: false);
		DOTween.To(() => rtf.anchoredPosition, delegate(Vector2 x)
		{
			rtf.anchoredPosition = x;
		}, new Vector2(0f, 960f), 0.35f).OnComplete(delegate
		{
			slotMachinePopupRules.SetActive(value: false);
		});
	}

	/// <summary>
	/// Switches the side tab to the glory board: its tab goes opaque, the chat tab fades to alpha
	/// 60, the chat panels hide, and the board is reloaded.
	/// </summary>
	public void slotMachineGlory()
	{
		slotMachineGloryPanel[0].GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		slotMachineGloryPanel[0].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		slotMachineGloryPanel[1].SetActive(value: true);
		// Alpha 60 marks the tab that is not selected.
		slotMachineChatPanel[0].GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 60);
		slotMachineChatPanel[0].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 60);
		slotMachineChatPanel[1].SetActive(value: false);
		slotMachineChatPanel[2].SetActive(value: false);
		StartCoroutine(slotMachineGetGlory());
	}

	/// <summary>
	/// After 0.1 s requests SLOT_MACHINE.GLORY_BOARD and rebuilds the list: a byte count then one
	/// string per line.
	/// </summary>
	private IEnumerator slotMachineGetGlory()
	{
		yield return new WaitForSeconds(0.1f);
		OutBounMessage req_glory = new OutBounMessage("SLOT_MACHINE.GLORY_BOARD");
		req_glory.addHead();
		App.ws.send(req_glory.getReq(), delegate(InBoundMessage res)
		{
			// Keeps child 0 of the list container and removes the rest immediately before adding
			// new lines.
			for (int i = slotMachineGloryElement.transform.parent.GetChildCount() - 1; i > 0; i--)
			{
				UnityEngine.Object.DestroyImmediate(slotMachineGloryElement.transform.parent.GetChild(i).gameObject);
			}
			int count = res.readByte();
			for (int i = 0; i < count; i++)
			{
				string text = res.readString();
				GameObject gloryLine = UnityEngine.Object.Instantiate(slotMachineGloryElement, slotMachineGloryElement.transform.parent, worldPositionStays: false);
				gloryLine.GetComponent<Text>().text = text;
				// Even rows get the gold colour; odd rows keep the template colour.
				if (i % 2 == 0)
				{
					gloryLine.GetComponent<Text>().color = new Color32(238, 178, 48, byte.MaxValue);
				}
				// Height grows with text length: 40 characters give 40 × 2 + 20 = 100.
				gloryLine.GetComponent<LayoutElement>().minHeight = text.Length * 2 + 20;
				gloryLine.SetActive(value: true);
			}
		});
	}

	/// <summary>
	/// Switches the side tab to chat, removes the old lines (keeping child 0), and loads the last
	/// 50 messages.
	/// </summary>
	public void slotMachineChat()
	{
		// Lines are removed immediately so the load appends to an empty list.
		for (int i = slotMachineChatElement.transform.parent.GetChildCount() - 1; i > 0; i--)
		{
			UnityEngine.Object.DestroyImmediate(slotMachineChatElement.transform.parent.GetChild(i).gameObject);
		}
		slotMachineGloryPanel[0].GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 60);
		slotMachineGloryPanel[0].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 60);
		slotMachineGloryPanel[1].SetActive(value: false);
		slotMachineChatPanel[0].GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		slotMachineChatPanel[0].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		slotMachineChatPanel[1].SetActive(value: true);
		slotMachineChatPanel[2].SetActive(value: true);
		// Loading ends by starting a polling loop.
		StartCoroutine(slotMachineGetChat(50));
	}

	/// <summary>
	/// Requests up to limit recent chat messages and appends them, oldest first. It then saves the
	/// newest as the marker, scrolls the list and starts a polling loop.
	/// </summary>
	private IEnumerator slotMachineGetChat(int limit)
	{
		// Request: two 0 bytes, the limit byte and the same constant long used by the send and
		// poll calls.
		OutBounMessage req_chat = new OutBounMessage("CHAT.LOAD");
		req_chat.addHead();
		req_chat.writeByte(0);
		req_chat.writeByte(0);
		req_chat.writeByte(limit);
		req_chat.writeLong(2424L);
		App.ws.send(req_chat.getReq(), delegate(InBoundMessage res)
		{
			int count = res.readByte();
			slotMachineSenderIDChat = new int[count];
			slotMachineSenderNameChat = new string[count];
			slotMachineContentChat = new string[count];
			for (int i = 0; i < count; i++)
			{
				// Reply per message: sender id as a long, narrowed to int, name as ASCII, content
				// as a string.
				slotMachineSenderIDChat[i] = (int)res.readLong();
				slotMachineSenderNameChat[i] = res.readAscii();
				slotMachineContentChat[i] = res.readString();
			}
			// Index 0 is the newest, so it becomes the marker the poll searches for.
			if (count > 0)
			{
				slotMachineEndLoadIDChat = slotMachineSenderIDChat[0];
				slotMachineEndLoadContentChat = slotMachineContentChat[0];
			}
			// Built from the last index to 0, so the newest message is added last.
			for (int i = slotMachineSenderIDChat.Length - 1; i >= 0; i--)
			{
				GameObject chatLine = UnityEngine.Object.Instantiate(slotMachineChatElement, slotMachineChatElement.transform.parent, worldPositionStays: false);
				// Own messages are coloured; others get a yellow name through rich-text tags.
				if (CPlayer.id == slotMachineSenderIDChat[i])
				{
					chatLine.GetComponent<Text>().color = new Color32(0, 191, byte.MaxValue, byte.MaxValue);
					chatLine.GetComponent<Text>().text = slotMachineSenderNameChat[i] + ": " + slotMachineContentChat[i];
				}
				else
				{
					chatLine.GetComponent<Text>().text = "<color=yellow>" + slotMachineSenderNameChat[i] + "</color>: " + slotMachineContentChat[i];
				}
				// Height bands by name + content length: ≤25 → 40, ≤50 → 80, ≤100 → 120, then +40
				// per 25 characters up to ≤300 → 440; longer keeps the template height. Example: 8
				// + 40 = 48 gives 80.
				if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 25)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 40f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 50)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 80f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 100)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 120f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 125)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 160f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 150)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 200f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 175)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 240f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 200)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 280f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 225)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 320f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 250)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 360f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 275)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 400f;
				}
				else if (slotMachineSenderNameChat[i].Length + slotMachineContentChat[i].Length <= 300)
				{
					chatLine.GetComponent<LayoutElement>().minHeight = 440f;
				}
				// Content containing "http" gets 40 more height.
				if (slotMachineContentChat[i].Contains("http"))
				{
					chatLine.GetComponent<LayoutElement>().minHeight += 40f;
				}
				chatLine.SetActive(value: true);
			}
		});
		// Waits for the first reply; on later calls the arrays from an earlier reply already
		// exist, so the scroll uses whatever they hold after 0.1 s.
		yield return new WaitForSeconds(0.1f);
		while (slotMachineSenderIDChat == null)
		{
			yield return null;
		}
		RectTransform rtf = slotMachineChatElement.transform.parent.GetComponent<RectTransform>();
		// Scrolls the content up by 1000 units per message in the array, e.g. 50 messages give
		// 50,000.
		rtf.anchoredPosition = new Vector2(rtf.anchoredPosition.x, rtf.anchoredPosition.y + slotMachineSenderIDChat.Length * 1000);
		yield return null;
		// Each load starts another polling loop; slotMachineStopAllEffect ends them all and starts
		// one.
		StartCoroutine(slotMachineGetMoreChat());
	}

	/// <summary>
	/// Button hook; the send runs as a coroutine.
	/// </summary>
	public void slotMachineSendChat()
	{
		StartCoroutine(_slotMachineSendChat());
	}

	/// <summary>
	/// Sends the input text as CHAT.SEND with a 0 byte and the shared constant, clears the input
	/// and polls for new lines.
	/// </summary>
	private IEnumerator _slotMachineSendChat()
	{
		App.trace("Send Chat " + slotMachineChatSend.text);
		OutBounMessage req_sendchat = new OutBounMessage("CHAT.SEND");
		req_sendchat.addHead();
		req_sendchat.writeString(slotMachineChatSend.text);
		req_sendchat.writeByte(0);
		req_sendchat.writeLong(2424L);
		// The reply is ignored; the message appears once a poll finds it.
		App.ws.send(req_sendchat.getReq(), delegate
		{
		});
		// The input is cleared without waiting for the server.
		slotMachineChatSend.text = string.Empty;
		StartCoroutine(slotMachineGetMoreChat());
		yield return null;
	}

	/// <summary>
	/// Every 10 s loads the newest 50 messages and looks for the saved marker. If it is found at
	/// index i &gt; 0, there are i newer messages and slotMachineGetChat(i) appends them.
	/// </summary>
	private IEnumerator slotMachineGetMoreChat()
	{
		yield return new WaitForSeconds(0.1f);
		while (true)
		{
			OutBounMessage req_chat = new OutBounMessage("CHAT.LOAD");
			req_chat.addHead();
			req_chat.writeByte(0);
			req_chat.writeByte(0);
			req_chat.writeByte(50);
			req_chat.writeLong(2424L);
			App.ws.send(req_chat.getReq(), delegate(InBoundMessage res)
			{
				// Reply layout as in slotMachineGetChat; names are read only to move past them.
				int count = res.readByte();
				// Reset per reply: no match, or a match at index 0, means nothing new is added.
				slotMachineLoadMoreChat = 0;
				for (int i = 0; i < count; i++)
				{
					int senderId = (int)res.readLong();
					res.readAscii();
					string content = res.readString();
					// The marker needs both sender id and content to match, so repeated text from
					// another sender does not count. Example: a match at index 3 loads three new
					// messages.
					if (slotMachineEndLoadIDChat == senderId && slotMachineEndLoadContentChat == content)
					{
						slotMachineLoadMoreChat = i;
						break;
					}
				}
				// The appending load also updates the marker and starts another loop.
				if (slotMachineLoadMoreChat > 0)
				{
					StartCoroutine(slotMachineGetChat(slotMachineLoadMoreChat));
				}
			});
			// The 10 s wait runs whether or not a reply has arrived.
			yield return new WaitForSeconds(10f);
		}
	}

	/// <summary>
	/// Shows the big-win popup over the black panel and starts its animation and auto-close.
	/// </summary>
	public void slotMachineShowWinnerBigger(bool open)
	{
		if (open)
		{
			slotMachinePopupWinnerBigger.SetActive(value: true);
			slotMachineBlackPanel.SetActive(value: true);
			StartCoroutine(slotMachineChangeAnimation("winnerbigger"));
		}
		else
		{
			slotMachineBlackPanel.SetActive(value: false);
			slotMachinePopupWinnerBigger.SetActive(value: false);
		}
	}

	/// <summary>
	/// After 1 s plays the zoom animation with fireworks coins for type, then closes that popup 3 s
	/// later.
	/// </summary>
	private IEnumerator slotMachineChangeAnimation(string type)
	{
		yield return new WaitForSeconds(1f);
		if (type == "winnerbigger")
		{
			slotMachineWinnerBiggerAnimator.Play("SlotMachineWinnerBiggerZoom");
			// Big win: one burst of 10 coins from the fireworks point.
			LoadingControl.flyCoins("fireWorks", 10, slotMachineCoinPostVocaloFire, Vector2.zero, 0.5f, 0f, null);
		}
		else if (type == "brokemoneybottle")
		{
			slotMachineBrokeMoneyBottleAnimator.Play("SlotMachineBrokeMoneyBottleZoom");
			// Pot break: two bursts of 20 coins, 0.2 s apart.
			LoadingControl.flyCoins("fireWorks", 20, slotMachineCoinPostVocaloFire, Vector2.zero, 0.5f, 0f, null);
			yield return new WaitForSeconds(0.2f);
			LoadingControl.flyCoins("fireWorks", 20, slotMachineCoinPostVocaloFire, Vector2.zero, 0.5f, 0f, null);
		}
		// Any type other than "winnerbigger" closes the pot popup.
		yield return new WaitForSeconds(3f);
		if (type == "winnerbigger")
		{
			slotMachineShowWinnerBigger(open: false);
		}
		else
		{
			slotMachinbeShowBrokeMoneyBottle(open: false);
		}
	}

	/// <summary>
	/// Shows or hides the pot-break popup together with the black panel; opening starts its
	/// animation and auto-close.
	/// </summary>
	public void slotMachinbeShowBrokeMoneyBottle(bool open)
	{
		if (open)
		{
			slotMachinePopupBrokeMoneyBottle.SetActive(value: true);
			slotMachineBlackPanel.SetActive(value: true);
			StartCoroutine(slotMachineChangeAnimation("brokemoneybottle"));
		}
		else
		{
			slotMachinePopupBrokeMoneyBottle.SetActive(value: false);
			slotMachineBlackPanel.SetActive(value: false);
		}
	}

	/// <summary>
	/// Reskins the machine for bet 100. Stops all effects, resets the win label, sets frame sprites
	/// and line markers, and re-skins every cell by parsing its name as a face id (sprite index =
	/// id − 1, e.g. "3" → index 2).
	/// </summary>
	public void slotMachineChangeBackGround100()
	{
		// Effects are stopped first so no highlight or wobble keeps running on the old skin.
		slotMachineStopAllEffect();
		slotMachineText[4].text = 0.ToString();
		slotMachineBgObjectImage[0].sprite = slotMachineBg[0];
		// Image 1 is shown only at bet 100; the other levels disable it.
		slotMachineBgObjectImage[1].enabled = true;
		slotMachineBgObjectImage[1].sprite = slotMachineBg[1];
		slotMachineBgObjectImage[2].sprite = slotMachineBg[2];
		// Image 3 is fully opaque here; the other levels set its alpha to 0.
		slotMachineBgObjectImage[3].color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		slotMachineBgObjectImage[3].sprite = slotMachineBg[3];
		slotMachineBgObjectImage[4].sprite = slotMachineBg[4];
		slotMachineBgObjectImage[5].sprite = slotMachineBg[4];
		slotMachineBgObjectImage[6].sprite = slotMachineBg[4];
		slotMachineBgObjectImage[7].sprite = slotMachineBg[4];
		slotMachineBgObjectImage[8].sprite = slotMachineBg[5];
		slotMachineBgObjectImage[9].sprite = slotMachineBg[4];
		slotMachineBgObjectImage[10].sprite = slotMachineFaceSlot[1];
		slotMachineBgObjectImage[11].sprite = slotMachineFaceSlot[0];
		slotMachineBgObjectImage[12].sprite = slotMachineFaceSlot[3];
		slotMachineBgObjectImage[13].sprite = slotMachineFaceSlot[4];
		slotMachineBgObjectImage[14].sprite = slotMachineFaceSlot[5];
		slotMachineBgObjectImage[15].sprite = slotMachineFaceSlot[6];
		slotMachineBgObjectImage[16].sprite = slotMachineFaceSlot[2];
		// All twenty markers are set active first.
		for (int i = 0; i < 10; i++)
		{
			slotMachineLineLeftObject[i].GetComponent<Image>().sprite = slotMachineLineLeftActive;
			slotMachineLineLeftObject[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
			slotMachineLineRightObject[i].GetComponent<Image>().sprite = slotMachineLineRightActive;
			slotMachineLineRightObject[i].GetComponentInChildren<Text>().color = new Color32(50, 50, 50, byte.MaxValue);
		}
		// Then markers of unselected lines are switched to inactive: toggle j uses the left marker
		// for j < 10 and right marker j − 10 otherwise.
		for (int j = 0; j < slotMachineLineBetPopUp.Length; j++)
		{
			if (!slotMachineLineBetPopUp[j].activeSelf)
			{
				if (j < 10)
				{
					slotMachineLineLeftObject[j].GetComponent<Image>().sprite = slotMachineLineLeftNonActive;
					slotMachineLineLeftObject[j].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
				else
				{
					slotMachineLineRightObject[j - 10].GetComponent<Image>().sprite = slotMachineLineRightNonActive;
					slotMachineLineRightObject[j - 10].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
		}
		// Loops over column 0's child count for every column, so all columns must hold the same
		// number of named cells.
		for (int k = 0; k < slotMachineContentPanel[0].transform.GetChildCount(); k++)
		{
			slotMachineContentPanel[0].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot[int.Parse(slotMachineContentPanel[0].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[1].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot[int.Parse(slotMachineContentPanel[1].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[2].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot[int.Parse(slotMachineContentPanel[2].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[3].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot[int.Parse(slotMachineContentPanel[3].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[4].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot[int.Parse(slotMachineContentPanel[4].transform.GetChild(k).name) - 1];
		}
	}

	/// <summary>
	/// Reskins for bet 1000 in the same order as the bet-100 version, using the 1000 sprite lists.
	/// </summary>
	public void slotMachineChangeBackGround1000()
	{
		slotMachineStopAllEffect();
		slotMachineText[4].text = 0.ToString();
		slotMachineBgObjectImage[0].sprite = slotMachineBg1000[0];
		// Image 1 is hidden and image 3 made transparent at this level.
		slotMachineBgObjectImage[1].enabled = false;
		slotMachineBgObjectImage[2].sprite = slotMachineBg1000[1];
		slotMachineBgObjectImage[3].color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
		slotMachineBgObjectImage[4].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[5].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[6].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[7].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[8].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[9].sprite = slotMachineBg1000[4];
		slotMachineBgObjectImage[10].sprite = slotMachineFaceSlot1000[1];
		slotMachineBgObjectImage[11].sprite = slotMachineFaceSlot1000[0];
		slotMachineBgObjectImage[12].sprite = slotMachineFaceSlot1000[3];
		slotMachineBgObjectImage[13].sprite = slotMachineFaceSlot1000[4];
		slotMachineBgObjectImage[14].sprite = slotMachineFaceSlot1000[5];
		slotMachineBgObjectImage[15].sprite = slotMachineFaceSlot1000[6];
		slotMachineBgObjectImage[16].sprite = slotMachineFaceSlot1000[2];
		// Every marker uses sprite 2 of the 1000 frame list with white text.
		for (int i = 0; i < 10; i++)
		{
			slotMachineLineLeftObject[i].GetComponent<Image>().sprite = slotMachineBg1000[2];
			slotMachineLineLeftObject[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineLineRightObject[i].GetComponent<Image>().sprite = slotMachineBg1000[2];
			slotMachineLineRightObject[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
		// Unselected lines get the 1000 inactive sprite; text colour is left white.
		for (int j = 0; j < slotMachineLineBetPopUp.Length; j++)
		{
			if (!slotMachineLineBetPopUp[j].activeSelf)
			{
				if (j < 10)
				{
					slotMachineLineLeftObject[j].GetComponent<Image>().sprite = slotMachineNonActive1000;
				}
				else
				{
					slotMachineLineRightObject[j - 10].GetComponent<Image>().sprite = slotMachineNonActive1000;
				}
			}
		}
		// Cells keep their face through the name, now indexing the 1000 face list.
		for (int k = 0; k < slotMachineContentPanel[0].transform.GetChildCount(); k++)
		{
			slotMachineContentPanel[0].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot1000[int.Parse(slotMachineContentPanel[0].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[1].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot1000[int.Parse(slotMachineContentPanel[1].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[2].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot1000[int.Parse(slotMachineContentPanel[2].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[3].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot1000[int.Parse(slotMachineContentPanel[3].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[4].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot1000[int.Parse(slotMachineContentPanel[4].transform.GetChild(k).name) - 1];
		}
	}

	/// <summary>
	/// Reskins for bet 10000, also used for any bet other than 100 and 1000, in the same order as
	/// the other two.
	/// </summary>
	public void slotMachineChangeBackGround10000()
	{
		slotMachineStopAllEffect();
		slotMachineText[4].text = 0.ToString();
		slotMachineBgObjectImage[0].sprite = slotMachineBg10000[0];
		slotMachineBgObjectImage[1].enabled = false;
		slotMachineBgObjectImage[2].sprite = slotMachineBg10000[1];
		slotMachineBgObjectImage[3].color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
		// Frame slots 4, 5 and 9 take sprite 2; slots 6–8 take sprite 3.
		slotMachineBgObjectImage[4].sprite = slotMachineBg10000[2];
		slotMachineBgObjectImage[5].sprite = slotMachineBg10000[2];
		slotMachineBgObjectImage[6].sprite = slotMachineBg10000[3];
		slotMachineBgObjectImage[7].sprite = slotMachineBg10000[3];
		slotMachineBgObjectImage[8].sprite = slotMachineBg10000[3];
		slotMachineBgObjectImage[9].sprite = slotMachineBg10000[2];
		slotMachineBgObjectImage[10].sprite = slotMachineFaceSlot10000[1];
		slotMachineBgObjectImage[11].sprite = slotMachineFaceSlot10000[0];
		slotMachineBgObjectImage[12].sprite = slotMachineFaceSlot10000[3];
		slotMachineBgObjectImage[13].sprite = slotMachineFaceSlot10000[4];
		slotMachineBgObjectImage[14].sprite = slotMachineFaceSlot10000[5];
		slotMachineBgObjectImage[15].sprite = slotMachineFaceSlot10000[6];
		slotMachineBgObjectImage[16].sprite = slotMachineFaceSlot10000[2];
		// Every marker starts with the 10000 active sprite; unselected ones are switched to the
		// inactive sprite below.
		for (int i = 0; i < 10; i++)
		{
			slotMachineLineLeftObject[i].GetComponent<Image>().sprite = slotMachineAcitve10000;
			slotMachineLineLeftObject[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slotMachineLineRightObject[i].GetComponent<Image>().sprite = slotMachineAcitve10000;
			slotMachineLineRightObject[i].GetComponentInChildren<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
		for (int j = 0; j < slotMachineLineBetPopUp.Length; j++)
		{
			if (!slotMachineLineBetPopUp[j].activeSelf)
			{
				if (j < 10)
				{
					slotMachineLineLeftObject[j].GetComponent<Image>().sprite = slotMachineNonActive10000;
				}
				else
				{
					slotMachineLineRightObject[j - 10].GetComponent<Image>().sprite = slotMachineNonActive10000;
				}
			}
		}
		for (int k = 0; k < slotMachineContentPanel[0].transform.GetChildCount(); k++)
		{
			slotMachineContentPanel[0].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot10000[int.Parse(slotMachineContentPanel[0].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[1].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot10000[int.Parse(slotMachineContentPanel[1].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[2].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot10000[int.Parse(slotMachineContentPanel[2].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[3].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot10000[int.Parse(slotMachineContentPanel[3].transform.GetChild(k).name) - 1];
			slotMachineContentPanel[4].transform.GetChild(k).GetComponent<Image>().sprite = slotMachineFaceSlot10000[int.Parse(slotMachineContentPanel[4].transform.GetChild(k).name) - 1];
		}
	}

	/// <summary>
	/// Opens the shared settings panel owned by LoadingControl.
	/// </summary>
	public void slotMachineSetting()
	{
		LoadingControl.instance.openSettingPanel();
	}
}
