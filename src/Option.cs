/*
 * Runs the options panel shared by the main menu and the game scene; IsIngame, which MainMenu sets
 * to false, picks the caption and whether the exit button shows. OnEnable copies the saved sound
 * and push settings into the toggles, so toggle changes last only through OnConfirm, and a panel
 * closed by Escape shows the saved values again on its next open. Login and logout attach
 * LoginResult to SocialClient.LoginResult and set isProcessing, which blocks further taps until
 * that callback detaches itself and redraws the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

using UnityEngine.SocialPlatforms;

public class Option : MonoBehaviour
{
    public bool IsIngame;

    public Text CaptionText;
    public Toggle BGMSoundToggle;
    public Toggle EffectSoundToggle;
    public Toggle PushToggle;
    public Button LoginBtn;
    public Button LogoutBtn;
    public Text LoginText;
    public Text LogoutText;
    public GameObject ExitBtn;
    public Text ExitText;
    public Text csMail;
    public GameObject LanguageSelectPanel;

    private AudioSource EffectAudio;
    public AudioClip SoundClip;

    /// <summary>
    /// True from a login or logout request until LoginResult runs; while it is set, both OnLogin
    /// and OnLogout do nothing.
    /// </summary>
    private bool isProcessing;

    enum eSoundClipIndex
    {
        eSoundClipIndex_Btn = 0,
    }

    void Start()
    {
        EffectAudio = gameObject.AddComponent<AudioSource>();
    }

    public void RefreshUIText()
    {
        if (IsIngame)
        {
            CaptionText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Option);
            ExitText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Exit_Game);
        }
        else if (!IsIngame)
        {
            CaptionText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Menu);
            // The main menu shows no exit button, so its label is left blank.
            ExitText.text = "";
        }

        LoginText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Login);
        LogoutText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Logout);
        csMail.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Contact_Us);
    }

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the language panel is open, or when no language panel is
            // assigned.
            if (LanguageSelectPanel == null || LanguageSelectPanel.activeSelf)
            {
                return;
            }
            // Hides the parent, the whole options panel, since MainMenu finds this component on
            // that panel's first child.
            transform.parent.gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        BGMSoundToggle.isOn = UserInfoManager.GetInstance().GetUserInfo().IsBGMSoundOn;
        EffectSoundToggle.isOn = UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn;
        PushToggle.isOn = UserInfoManager.GetInstance().GetUserInfo().IsPushOn;

        RefreshUIText();

        ExitBtn.SetActive(IsIngame);

        ResetLoginButton();
    }

    public void OnBGMSound()
    {

    }

    public void OnEffectSound()
    {

    }

    public void OnLanguageSelect()
    {
        LanguageSelectPanel.SetActive(true);
        // Hides only this object and leaves the parent panel active.
        gameObject.SetActive(false);
    }

    public void OnMoreGames()
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
        {
            EffectAudio.PlayOneShot(SoundClip);
        }
        Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void OnLogin()
    {
        Debug.Log("SocialClient::OnLogin");
        if (!Singleton<SocialClient>.Instance.IsLogin && !isProcessing)
        {
            isProcessing = true;
            // The handler is attached before Login so that a result reported during that call is
            // still caught.
            SocialClient.LoginResult += LoginResult;
            Singleton<SocialClient>.Instance.Login();
        }
    }

    public void OnLogout()
    {
        Debug.Log("SocialClient::OnLogout");
        if (Singleton<SocialClient>.Instance.IsLogin && !isProcessing)
        {
            isProcessing = true;
            SocialClient.LoginResult += LoginResult;
            Singleton<SocialClient>.Instance.Logout();
        }
    }

    public void OnExit()
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
        {
            EffectAudio.PlayOneShot(SoundClip);
        }

        // Unloads the scene holding this panel, the game scene MainMenu loaded additively, then
        // lets the main menu clear its play flag, show its canvas and refresh.
        SceneManager.UnloadSceneAsync(gameObject.scene);

        GameObject director = GameObject.Find("_Director");

        director.GetComponent<MainMenu>().SetActiveScene();

        // A skippable ad is shown only when one is already ready, with no completion callback.
        if (AdsManager.GetInstance().IsReadySkippableAds())
        {
            AdsManager.GetInstance().ShowSkippableAds(null);
        }

    }

    public void OnConfirm()
    {
		if(UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn) {
			EffectAudio.PlayOneShot(SoundClip);
		}

        // Only here are the toggle states written to user info and saved.
        UserInfoManager.GetInstance().SetIsBGMSoundOn(BGMSoundToggle.isOn);
        UserInfoManager.GetInstance().SetIsEffectSoundOn(EffectSoundToggle.isOn);
        UserInfoManager.GetInstance().SetIsPushOn(PushToggle.isOn);

        UserInfoManager.GetInstance().Save();

        transform.parent.gameObject.SetActive(false);
    }

    public void LoginResult(bool success)
    {
        isProcessing = false;

        // Removing itself keeps one subscription per request, so a later tap does not receive a
        // doubled callback.
        SocialClient.LoginResult -= LoginResult;
        
        // The success flag goes unused; the buttons follow SocialClient's IsLogin at this moment.
        ResetLoginButton();
    }

    private void ResetLoginButton()
    {
        if (Singleton<SocialClient>.Instance.IsLogin)
        {
            LoginBtn.gameObject.SetActive(false);
            LogoutBtn.gameObject.SetActive(true);
        }
        else
        {
            LoginBtn.gameObject.SetActive(true);
            LogoutBtn.gameObject.SetActive(false);
        }
    }

    public void OnCSMail()
    {
        string email = "support@gamestudio.example";
        string subject = "Edo!2048";

        Application.OpenURL("mailto:" + email + "?subject=" + subject);

    }

    public void OnTermOfUseLink()
    {
        // A Korean selection opens the Korean terms page; any other language gets the English one.
        if (UserInfoManager.GetInstance().GetUserInfo().SelectedLanguageIndex == (int)eLanguageIndex.eLanguageIndex_Korean)
        {
            Application.OpenURL("http://www.gamestudio.example/policy/mview_policy/?game_name=Edo2048");
        }
        else
        {
            Application.OpenURL("http://www.gamestudio.example/policy/mview_policy/?game_name=Edo2048_En");
        }
    }

    public void OnReview()
    {
        // Logs a first-time review event before opening the store page.
        AdbrixManager.GetInstance().LogEventFirstTime("gotoreview");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.edo2048");
    }
}
