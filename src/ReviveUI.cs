/*
 * Drives the revive panel. SetUI walks the panel's child Text and Button components once, binds
 * fields by GameObject name and attaches click handlers. SetData and ShowRevivePanel then fill
 * those fields, so SetUI must run first or the later calls hit null fields. SetData writes the
 * fixed explanation and button captions in Korean or English, and ShowRevivePanel writes the
 * current revive point, any training bonus and the completed stage.
 */
using UnityEngine;
using ETC;

using System.Collections.Generic;
using UnityEngine.UI;

/******************************************************//**
 * @brief		환생 UI Class. 이하 설명 생략
**********************************************************/
public class ReviveUI : MonoBehaviour
{
	/// <summary>
	/// Assigned in the Inspector; every lookup in SetUI searches only beneath this object.
	/// </summary>
	public GameObject RevivePanel;

    private Text RevivePointText;
    private Text StageText;
    private Text ExplainText;
    private Text ReviveButtonText;
    private Text ReviveButtonJewelText;
    private Button ReviveButton;
   
    public void SetUI()
	{
		// Without the includeInactive argument only Text components on active objects are found,
		// so the panel must be active when SetUI runs; names matching no case are ignored.
		Text[] Texts = RevivePanel.GetComponentsInChildren<Text>();

		foreach (Text FindObject in Texts)
		{
			switch (FindObject.name)
			{
				case "RevivePointText":
					RevivePointText = FindObject;
					break;
				case "CompleteStateText":
					StageText = FindObject;
					break;
                case "Explain":
                    ExplainText = FindObject;
                    break;

                case "ReviveButtonText":
                    ReviveButtonText = FindObject;
                    break;
                case "ReviveButtonJewelText":
                    ReviveButtonJewelText = FindObject;
                    break;
                default:
					break;
			}
		}

		Button[] ButtonList = RevivePanel.GetComponentsInChildren<Button>();
		
		foreach (Button FindObject in ButtonList)
		{
			switch (FindObject.name)
			{
				case "ReviveButton":
					this.ReviveButton = FindObject;
					// Listeners are added, not replaced, so each extra call to SetUI adds another
					// handler to the same button.
					this.ReviveButton.onClick.AddListener(() =>
					{
						Static.GetInstance.GetReviveManager().RunRevive();

                        Static.GetInstance.GetAdmob().Show();
                        Dictionary<string, object> param = new Dictionary<string, object>();
                        param.Add("Type", 4);
                        UnityEngine.Analytics.Analytics.CustomEvent("AdMob", param);
                    });
					break;
                case "ReviveButtonJewel":
                    this.ReviveButton = FindObject;
                    this.ReviveButton.onClick.AddListener(() =>
                    {
                        Static.GetInstance.GetReviveManager().RunJewelRevive();
                    });
                    break;
                default:
					break;
			}
		}
		
	}

	public void SetData()
	{
        // Any language other than Korean gets the English text.
        if (Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
        {
            this.ExplainText.text = "100스테이지부터 환생이 가능합니다."
                + "\n환생을 하면 포인트를 얻고 처음 스테이지로 이동합니다."
                + "\n클리어한 스테이지를 기준으로 포인트 지급량이 결정됩니다."
                + "\n"
                + "\n<color=#DFDB58FF>환생을 하면 퀘스트,무기레벨이 초기화되며"
                + "\n스테이지 1로 이동합니다."
                + "\n성장,동료 레벨은 유지됩니다.</color>"
                + "\n"
                + "\n<color=#FF0000FF>더이상 스테이지를 클리어하기 힘들다면 환생후"
                + "\n포인트로 엘을 강화하여 다시 도전해보세요!</color> ";

            this.ReviveButtonText.text = "환생하기";
            this.ReviveButtonJewelText.text = "<color=#DFDB58FF>포인트 100% 더받기</color>";
        }
        else
        {
            this.ExplainText.text =
                "100 stages can be reincarnated."
                + "\n"
                + "\n<color=#DFDB58FF>When reincarnation, the quest and weapon levels are reset.</color>"
                ;

            this.ReviveButtonText.text = "Reincarnation";
            this.ReviveButtonJewelText.text = "<color=#DFDB58FF>Get 100% more points</color>";
        }
    }

    public void ShowRevivePanel()
    {
        // The REVIVE_LOAD growth value is shown as the "+N" after the stage number below.
        int LoadStage = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.REVIVE_LOAD);
        float TraingPer = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.TRAINING);

        int RevivePoint = Static.GetInstance.GetReviveManager().GetRevivePoint();
        // A training value of zero or less shows only the point count; otherwise the bonus is 0.1%
        // of the points per training unit, e.g. 2000 points with training 50 gives 2000 × 0.001 ×
        // 50 = 100, shown as "2000 (+100.0)".
        if (TraingPer <= 0)
        {
            RevivePointText.text = Static.GetInstance.GetReviveManager().GetRevivePoint().ToString();
        }
        else
        {
            RevivePointText.text = string.Format("{0} (+{1:F1})",
                RevivePoint,
                (RevivePoint * 0.001f * TraingPer));
        }

        // Both branches show the record's current stage followed by the REVIVE_LOAD bonus; only
        // the label language differs.
        if (Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
        {
            this.StageText.text = string.Format("완료스테이지 : {0}(+{1})",
                    Static.GetInstance.PlayerC.record.CurrentStage.ToString(),
                    LoadStage);
        }
        else
        {
            this.StageText.text = string.Format("Completion stage : {0}(+{1})",
                    Static.GetInstance.PlayerC.record.CurrentStage.ToString(),
                    LoadStage);
        }
    }
}
