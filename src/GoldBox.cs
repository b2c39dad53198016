/*
 * Gives a once-per-spawn reward box. OnEnable arms the box, and BoxClick pays out only while it is
 * armed. Two successive Rand.RandCheck calls pick one of three rewards, and the box then disarms
 * itself. After a 0.5 second wait the box goes back to the pool and is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GoldBox : MonoBehaviour
{
	/// <summary>
	/// Built once and reused for every EndProcess run.
	/// </summary>
	UnityEngine.WaitForSeconds EndWaitSec = new WaitForSeconds(0.5f);
	bool bEnable;	//활성화 상태

	//재스폰 했을 때
	private void OnEnable()
	{
		bEnable = true;
	}

	public bool GetEnable()
	{
		return bEnable;
	}

	//보물상자를 클릭했을 경우
	public void BoxClick()
	{
		if (bEnable == true)
		{
			// The second check only runs when this first one fails, so the gold branch needs both
			// a failed first check and a passed second one.
			if (Rand.RandCheck(70))
			{
				Static.GetInstance.GetAdmob().Show();
				int Amount = 2;
				Static.GetInstance.PlayerC.AddJewel(Amount, false);
				CommonLogic.JewelViewPrint(string.Format("+{0}", Amount.ToString()), ViewPos.position, Color.yellow);
				Analytics.CustomEvent("AdMob", new Dictionary<string, object>
				{
					{"Type", 3 }
				});
			}
			else if (Rand.RandCheck(700))
			{
				// Random.Range with ints excludes the upper bound, so the multiplier is 30 to 119;
				// enemy gold 10 gives 300 to 1190.
				GreateValue Amount = Static.GetInstance.GetQuestManager().GetEnemyGold() * Random.Range(30, 120);
				Static.GetInstance.PlayerC.AddGold(Amount, false);
				CommonLogic.GoldViewPrint(string.Format("+{0}", Amount.ToString()), ViewPos.position, Color.yellow);
			}
			else
			{
				int Amount = 1;
				Static.GetInstance.PlayerC.AddJewel(Amount, false);
				CommonLogic.JewelViewPrint(string.Format("+{0}", Amount.ToString()), ViewPos.position, Color.yellow);
			}

			// Disarming before the wait means clicks during the 0.5 second delay do nothing.
			bEnable = false;
			StartCoroutine(EndProcess());
		}
	}

	public Transform ViewPos;
	IEnumerator EndProcess()
	{
		yield return EndWaitSec;
		PushObj();
	}
	//오브젝트 인지 비활성화
	public void PushObj()
	{
		// The pushed object is re-armed by OnEnable when it is next reactivated.
		Static.GetInstance.GetPoolManager().GolBoxObjPool.push(gameObject);
		gameObject.SetActive(false);
	}
}
