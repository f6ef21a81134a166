/*
 * Toggles between this panel and LoadingControl's shared mini-game panel, so only one of the two
 * is visible.
 */
using UnityEngine;

public class MorePanel : MonoBehaviour
{


    public void closePanel()
    {
        LoadingControl.instance.miniGamePanel.SetActive(true);
        gameObject.SetActive(false);
    }

    public void openPanel()
    {
        LoadingControl.instance.miniGamePanel.SetActive(false);
        gameObject.SetActive(true);

    }
}
