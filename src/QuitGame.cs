/*
 * An exit confirmation dialog. When enabled, it sets a localized caption and shows an extra
 * banner. Confirm quits the application. Cancel, by button or Escape, plays a click if effect
 * sound is on, closes the banner and hides the parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    public Text Caption;      // 캡션.
    AudioSource EffectAudio;
    public AudioClip SoundClip;

    void Start()
    {
        // The AudioSource is created in Start, so the sound calls rely on Start having run first.
        EffectAudio = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnCancel();
        }
    }

    void OnEnable()
    {
        Caption.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Exit_Game);
        AdsManager.GetInstance().ShowExtraBannerAds();
    }

    public void OnConfirm()
    {
        Application.Quit();
    }

    public void OnCancel()
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
            EffectAudio.PlayOneShot(SoundClip);

        AdsManager.GetInstance().CloseExtraBannerAds();
        // The parent is deactivated rather than this object, which hides this panel together with
        // its siblings.
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void OnMoreGame()
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
            EffectAudio.PlayOneShot(SoundClip);

        Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
    }
}
