/*
 * Keeps one persistent manager that schedules a daily local push when the app is paused and
 * cancels scheduled pushes when it resumes, all through AdbrixManager. Start sets the notification
 * options and icon style once. Each event id passed to SetNormalClientPushEvent is remembered, so
 * ClearAllPushEvent can cancel by id later.
 */
using System.Collections.Generic;
using UnityEngine;
using IgaworksUnityAOS;

public class PushEventManager : MonoBehaviour
{
    static PushEventManager Instance;

    List<int> m_RegistPushEventIdList = new List<int>();

    public static PushEventManager GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        // A second instance removes itself, so the first one stays and survives scene loads.
        if(Instance != this && Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // 에드벅스초기화 시 노티피케이션 옵션을 넣어준다.
        AdbrixManager.GetInstance().SetNotificationOption(IgaworksUnityPluginAOS.AndroidNotificationPriority.PRIORITY_DEFAULT, IgaworksUnityPluginAOS.AndroidNotificationVisibility.VISIBILITY_PUBLIC);

        // 노티피케이션 아이콘을 설정한다.
        AdbrixManager.GetInstance().SetNotificationIconStyle("ic_stat_pushicon_01", "ic_stat_pushicon_02", "2CA396FF");
   }

    void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background schedules the reminder, and coming back cancels it.
        if (pauseStatus)
        {
            RegistDailyBonusPush();
        }
        else
        {
            ClearAllPushEvent();
        }
    }

    public void RegistDailyBonusPush()
    {
        // When the user has turned pushes off, nothing is scheduled.
        if (!UserInfoManager.GetInstance().GetUserInfo().IsPushOn)
        {
            return;
        }

        // The int overload of Random.Range excludes the upper bound, so this gives 0, 1 or 2 and
        // picks one of three message strings after the start index.
        int textId = Random.Range(0, 3);
        
        // 24*60*60 = 86400 seconds, one day ahead. The fixed event id 1 means every pause reuses
        // the same id.
        SetNormalClientPushEvent(24*60*60, StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_PushMessage_StartIndex + textId),
             1, true);
    }
    public void SetNormalClientPushEvent(long second, string contentText, int eventId, bool alwaysIsShown)
    {
        // The Contains check keeps each id in the list once, so ClearAllPushEvent cancels it once.
        if(!m_RegistPushEventIdList.Contains(eventId))
        {
            m_RegistPushEventIdList.Add(eventId);
        }

        Debug.Log("SetNormalClientPushEvent : " + contentText + " id: " + eventId);
        AdbrixManager.GetInstance().SetNormalClientPushEvent(second, contentText, eventId, alwaysIsShown);
    }

    //등록된 아이디로 푸시를 전부 취소한다.
    public void ClearAllPushEvent()
    {
        foreach(int id in m_RegistPushEventIdList)
        {
            AdbrixManager.GetInstance().cancelPushEvent(id);
        }
    }
}
