/*
 * Drives an on/off slider toggle whose state is shared with LoadingControl: Awake reads the stored
 * flag and slides the knob into place, and switchTog flips it, animates the knob, then writes the
 * new value back and saves it to PlayerPrefs. The object named "SliderToggleSound" is bound to
 * mute, and any other object is bound to bandInvitation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SldierToggleControl : MonoBehaviour
{
    private bool isOn;
    public RectTransform checkMark;
    public Image bgImage;
    public Sprite[] bgSprite;
    public Button mButton;

    void Awake()
    {
        isOn = (gameObject.name == "SliderToggleSound") ? LoadingControl.instance.mute : LoadingControl.instance.bandInvitation;
        // The knob rests at x 0 when on and x 60 when off, and the background sprite and button
        // state change only once the 0.25 s tween finishes.
        DOTween.To(() => checkMark.anchoredPosition, x => checkMark.anchoredPosition = x, new Vector2((isOn) ? 0 : 60, 0), 0.25f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            bgImage.overrideSprite = (isOn) ? bgSprite[1] : bgSprite[0];
            mButton.interactable = true;
        });
    }

    public void switchTog(bool isSoundTog)
    {
        isOn = !isOn;
        // The button stays disabled until the tween's OnComplete runs, so a second tap can't start
        // a competing tween.
        mButton.interactable = false;
        DOTween.To(() => checkMark.anchoredPosition, x => checkMark.anchoredPosition = x, new Vector2((isOn) ? 0 : 60, 0), 0.25f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            bgImage.overrideSprite = (isOn) ? bgSprite[1] : bgSprite[0];
            mButton.interactable = true;
        });

        if (!isSoundTog)
        {
            LoadingControl.instance.bandInvitation = isOn;
            PlayerPrefs.SetInt("invite", ((isOn) ? 1 : 0));
        }
        else
        {
            LoadingControl.instance.mute = isOn;
            PlayerPrefs.SetInt("mute", ((isOn) ? 1 : 0));
            // Called after mute is updated, so the background sound is handled with the new
            // setting.
            LoadingControl.instance.playBgSound();
        }
    }
}
