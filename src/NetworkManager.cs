/*
 * Keeps an estimate of server time. Once save data has loaded, it asks the server every 60 seconds
 * and adds time counted by a 0.1 second coroutine between answers. The first successful answer
 * runs the offline catch-up in FirstConnectProcess. Every success then runs ConnectProcess to
 * detect a new calendar day, and only after that stores the time as the record's last connect
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class NetworkManager : MonoBehaviour {

    /// <summary>
    /// Counts tenths of a real second since the last successful server answer; see SecTimeProcess.
    /// </summary>
    float SecTime;
    bool bServerTime;
    DateTime ServerTime;

    WaitForSeconds ServerTimeSeconds = new WaitForSeconds(60.0f * 1.0f);
    WaitForSeconds SecondTime = new WaitForSeconds(0.1f);

	void Start()
    {
        SecTime = 0.0f;
        bServerTime = false;
        Static.GetInstance.PlayerC.record.bOnServerTime = false;
        StartCoroutine(GetServerTimeProcess());
        StartCoroutine(SecTimeProcess());
    }

    IEnumerator GetServerTimeProcess()
    {
        while(true)
        {
            if(Save.IsLoad())
            {
                break;
            }
            yield return SecondTime;
        }

        while(true)
        {
            GetServerTimeLogic();
            yield return ServerTimeSeconds;
        }
    }
    

    public void GetServerTimeLogic()
    {
        if(!Save.IsLoad())
        {
            return;
        }

        if (NetworkSTime.GetServerTime(out ServerTime))
        {
            SecTime = 0.0f;
            Static.GetInstance.PlayerC.record.bOnServerTime = true;
            if(!bServerTime)
            {
                bServerTime = true;
                FirstConnectProcess(ServerTime);
            }
            ConnectProcess(ServerTime);
            // This is stored only after ConnectProcess, because ConnectProcess compares the
            // previous value with the new one to spot a day change.
            Static.GetInstance.PlayerC.record.LastConnectTime = ServerTime;
        }
    }

    IEnumerator SecTimeProcess()
    {
        while(true)
        {
            yield return SecondTime;
            // WaitForSeconds uses scaled time, so at timeScale 2 a tick comes every 0.05 real
            // seconds and adds 0.5; at any scale the total grows by 10 per real second.
            SecTime += 1.0f / Time.timeScale;
        }
    }

    public void FirstConnectProcess(DateTime CurrentTime)
    {
        if(Static.GetInstance.PlayerC.record.bOnServerTime)
        { 
            //오프라인 보상 계산
            Static.GetInstance.PlayerC.AutoStageClear();            
        }
    }

    public bool IsServerTimeOn()
    {
        return bServerTime;
    }
    public DateTime GetServerTime()
    {
        // Example: a SecTime of 35 adds 3500 ms, which is 3.5 real seconds after the last server
        // answer.
        return ServerTime.AddMilliseconds(SecTime * 100);
    }

    public void ConnectProcess(DateTime CurrentTime)
    {
        if(Static.GetInstance.PlayerC.record.bOnServerTime)
        { 
            //레코드저장되어있는 시간과 비교, 일차가 다를때
            if(Static.GetInstance.PlayerC.record.LastConnectTime.Day != CurrentTime.Day ||
                Static.GetInstance.PlayerC.record.LastConnectTime.Month != CurrentTime.Month ||
                Static.GetInstance.PlayerC.record.LastConnectTime.Year != CurrentTime.Year)
            {
                Static.GetInstance.PlayerC.record.CurrentDay = CurrentTime.Day;
                // A change of year also counts as a month change; a last connect on the 31st
                // followed by a connect on the 1st of the next month gives true.
                bool bChangeMonth = Static.GetInstance.PlayerC.record.LastConnectTime.Month != CurrentTime.Month ||
                    Static.GetInstance.PlayerC.record.LastConnectTime.Year != CurrentTime.Year;
                Static.GetInstance.PlayerC.PlayerDailyInit(bChangeMonth);//매일 초기화 필요한 정보 초기화


                if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[일일 데이터 초기화]\n{0}월 {1}일 데이터가 초기화되었습니다.", CurrentTime.Month, CurrentTime.Day)); }
                else
                { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Daily data reset]\n{0}/{1} Data has been initialized.", CurrentTime.Month, CurrentTime.Day)); }


            }
        }
    }
}
