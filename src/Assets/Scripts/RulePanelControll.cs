/*
 * Drives a rules screen: top toggles choose which main panel is active, bottom toggles choose
 * which rule text fills rulesTxt, and Close returns both groups to their first entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulePanelControll : MonoBehaviour
{

    public Toggle[] topToggle;
    public Toggle[] botToggle;
    public GameObject[] mainPanel;
    public TextAsset[] rules;
    public Text rulesTxt;
    private int preTopTogId;
    public Text[] mainTxts;
   private int preBotTog;
    void OnEnable()
    {
		// rules needs at least seven assets, because element 6 is the lead-in placed before the
		// hotline number.
		mainTxts [0].text = rules [6].text + "Hotline: " +  CPlayer.hotline;
        rulesTxt.text = rules[0].text;
		App.trace ("OK" + CPlayer.hotline, "red");
    }
    public void Close()
    {
        botToggle[0].isOn = true;
        topToggle[0].isOn = true;
        // Both handlers do nothing when id matches the stored previous id, so these calls only
        // switch views if another tab was last selected.
        changeBotToggle(0);
        changeTopToggle(0);
    }
    public void changeTopToggle(int id)
    {
        if (preTopTogId != id && topToggle[id].isOn)
        {
            mainPanel[preTopTogId].SetActive(false);
            preTopTogId = id;
            mainPanel[id].SetActive(true);
        }
    }
    public void changeBotToggle(int id)
    {
        if (preBotTog != id && botToggle[id].isOn)
        {
            preBotTog = id;
            rulesTxt.text = rules[id].text;

            for (int i = 0; i < botToggle.Length; i++)
            {
                if (i != id)
                {
                    botToggle[i].isOn = false;
                }
            }
        }
    }
}
