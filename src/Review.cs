/*
 * Shows a localized review request. Confirming logs a one-time event, opens the store page and
 * hides the panel, while cancelling only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Review : MonoBehaviour {

    public Text Contents;

	void Start ()
    {
        Contents.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Language_Review_Contents);
    }
	
	void Update ()
    {
		
	}

    public void OnConfirm()
    {
        AdbrixManager.GetInstance().LogEventFirstTime("gotoreview");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.edo2048");
        gameObject.SetActive(false);
    }

    public void OnCancel()
    {
        gameObject.SetActive(false);
    }
}
