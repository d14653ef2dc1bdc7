using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages through the tutorial strings from eStringIndex_Tutorial_1. A tap shows the next page; the
/// panel closes after the last page or on Escape.
/// </summary>
public class GuideController : MonoBehaviour
{
    public Text m_PageText;
    public Text m_PageNumber;

    private int m_StartPage;
    private int m_PageCount;
    private int m_CurrentPage;
    private bool m_IsInGame;

    public void Init(int startPage, int pageCount, bool isInGame)
    {
        m_StartPage = startPage;
        m_PageCount = pageCount;
        m_IsInGame = isInGame;

        ShowPage(startPage);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
        else if (Input.GetMouseButtonDown(0))
        {
            if (m_CurrentPage + 1 < m_StartPage + m_PageCount)
            {
                ShowPage(m_CurrentPage + 1);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void ShowPage(int page)
    {
        m_CurrentPage = page;
        m_PageText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Tutorial_1 + page - 1);
        m_PageNumber.text = (page - m_StartPage + 1) + " / " + m_PageCount;
    }
}
