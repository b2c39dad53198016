/*
 * Builds and refreshes a weapon list panel. SetUI must run first: it walks the panel once, sorting
 * images, texts and buttons by object name into per-kind lists whose positions stand for weapon
 * indices, and wires each button to its weapon. ShowData redraws the rows from the player's record
 * and the weapon manager, then ends in ShowGoldData, which offers a max upgrade on at most one
 * row. Button handlers change the record, call ShowData and save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponUI : MonoBehaviour
{
	/// <summary>
	/// List y for row 0; each further row adds DIFF_Y_POS, and SetListPos caps the sum at
	/// END_Y_POS.
	/// </summary>
	private static float START_Y_POS = -5675f;

	private static float DIFF_Y_POS = 190f;

	private static float END_Y_POS = 5675f;

	public GameObject WeaponPanel;

	/// <summary>
	/// Per-kind lists filled by SetUI; an item's position in its list is its weapon index, so
	/// children of each kind must appear in weapon order.
	/// </summary>
	private WeaponUIInfoCon WeaponInfoCon = new WeaponUIInfoCon();

	public RectTransform ListRect;

	/// <summary>
	/// Level last drawn per weapon; SetUI fills it with -1, which no level equals, so the first
	/// ShowData rewrites every row.
	/// </summary>
	private int[] BeforeWeaponLevel = new int[(int)WEAPON.WEAPON_TYPE.MAX];

	public void SetUI()
	{
		for (int i = 0; i < (int)WEAPON.WEAPON_TYPE.MAX; i++)
		{
			this.BeforeWeaponLevel[i] = -1;
		}
		// Passing true also collects inactive children, so hidden rows still get their slot.
		Image[] images = this.WeaponPanel.GetComponentsInChildren<Image>(true);
		for (int i = 0; i < images.Length; i++)
		{
			Image image = images[i];
			string imageName = image.name;
			if (imageName != null)
			{
				// Matching is by exact name, and images with other names are skipped. The button
				// images kept here are the ones SetSpriteLine restyles in ShowGoldData.
				if (!(imageName == "WeaponImg"))
				{
					if (!(imageName == "OffImg"))
					{
						if (!(imageName == "WeaponButton"))
						{
							if (!(imageName == "WeaponMaxButton"))
							{
								if (imageName == "WeaponLine")
								{
									this.WeaponInfoCon.weapon_obj.Add(image.gameObject);
								}
							}
							else
							{
								this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs.Add(image);
							}
						}
						else
						{
							this.WeaponInfoCon.weapon_UpgradeButtonImgs.Add(image);
						}
					}
					else
					{
						this.WeaponInfoCon.weapon_offobj.Add(image.gameObject);
					}
				}
				else
				{
					this.WeaponInfoCon.weapon_imgs.Add(image);
				}
			}
		}
		Text[] texts = this.WeaponPanel.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < texts.Length; i++)
		{
			Text text = texts[i];
			string textName = text.name;
			if (textName != null)
			{
				if (!(textName == "WeaponName"))
				{
					if (!(textName == "WeaponLevel"))
					{
						if (!(textName == "UpgradeGoldText"))
						{
							if (!(textName == "PlusAttackText"))
							{
								if (!(textName == "Attack"))
								{
									if (!(textName == "MaxUpgradeText"))
									{
										if (!(textName == "MaxUpgradeGoldText"))
										{
											if (textName == "EquipText")
											{
												this.WeaponInfoCon.weapon_EquipTexts.Add(text);
											}
										}
										else
										{
											this.WeaponInfoCon.weapon_MaxUpgradeGolds.Add(text);
										}
									}
									else
									{
										this.WeaponInfoCon.weapon_MaxUpgrades.Add(text);
									}
								}
								else
								{
									this.WeaponInfoCon.weapon_attack.Add(text);
								}
							}
							else
							{
								this.WeaponInfoCon.weapon_addattack.Add(text);
							}
						}
						else
						{
							this.WeaponInfoCon.weapon_upgradegolds.Add(text);
						}
					}
					else
					{
						this.WeaponInfoCon.weapon_levels.Add(text);
					}
				}
				else
				{
					this.WeaponInfoCon.weapon_names.Add(text);
				}
			}
		}
		Button[] buttons = this.WeaponPanel.GetComponentsInChildren<Button>(true);
		int upgradeIndex = 0;
		int maxUpgradeIndex = 0;
		int equipIndex = 0;
		for (int i = 0; i < buttons.Length; i++)
		{
			Button button = buttons[i];
			string buttonName = button.name;
			if (buttonName != null)
			{
				if (!(buttonName == "WeaponButton"))
				{
					if (!(buttonName == "WeaponMaxButton"))
					{
						if (buttonName == "EquipButton")
						{
							// Each button kind has its own counter, so a button's index counts
							// only buttons of that kind. Copying the counter into a local declared
							// in the loop body gives each listener its own value rather than the
							// counter's final one.
							int weaponIndex = equipIndex;
							this.WeaponInfoCon.weapon_equip_button.Add(button);
							button.onClick.AddListener(delegate
							{
								// Only rows up to the acquire count can be equipped. The check is
								// repeated in the yes/no callback because the record can change
								// while the box is open.
								if (weaponIndex <= Static.GetInstance.PlayerC.record.WeaponAcquireCount)
								{
									string weaponName = Static.GetInstance.GetWeaponManager().GetWeaponName(weaponIndex);
									string msg = string.Format("[{0} 착용]\n화살의 외형이 변경되고 공격력은 유지됩니다.", weaponName);
									Static.GetInstance.GetMsgBoxManager().InsertMsgBox(msg, OBJ.MSGBOX_TYPE.YES_NO, delegate
									{
										if (weaponIndex <= Static.GetInstance.PlayerC.record.WeaponAcquireCount)
										{
											Static.GetInstance.PlayerC.record.WeaponEquipIndex = weaponIndex;
											this.ShowData();
											Static.GetInstance.GetUIManager().SetAttackUI();
										}
									}, null);
								}
							});
							equipIndex++;
						}
					}
					else
					{
						int weaponIndex = maxUpgradeIndex;
						this.WeaponInfoCon.weapon_max_button.Add(button);
						button.onClick.AddListener(delegate
						{
							// Sound, refresh and save follow only a true result; the upgrade
							// buttons below use the same pattern with UpgradeWeapon.
							if (Static.GetInstance.GetWeaponManager().MaxUpgradeWeapon(weaponIndex))
							{
								Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
								this.ShowData();
								Save.SaveInfo(Static.GetInstance.PlayerC);
							}
						});
						this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs.Add(button.gameObject);
						maxUpgradeIndex++;
					}
				}
				else
				{
					int weaponIndex = upgradeIndex;
					this.WeaponInfoCon.weapon_button.Add(button);
					button.onClick.AddListener(delegate
					{
						if (Static.GetInstance.GetWeaponManager().UpgradeWeapon(weaponIndex))
						{
							Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
							this.ShowData();
							Save.SaveInfo(Static.GetInstance.PlayerC);
						}
					});
					upgradeIndex++;
				}
			}
		}
	}

	public void SetData()
	{
		// Sets only sprite and name. It skips weapons past the end of either list and leaves the
		// image alone when no sprite comes back.
		List<WeaponInfo> weaponInfoList = Static.GetInstance.GetWeaponManager().WeaponInfoList;
		for (int i = 0; i < weaponInfoList.Count; i++)
		{
			if (i < this.WeaponInfoCon.weapon_imgs.Count)
			{
				Sprite arrowPanelImg = Static.GetInstance.GetDataManager().GetArrowPanelImg(i);
				if (null != arrowPanelImg)
				{
					this.WeaponInfoCon.weapon_imgs[i].sprite = arrowPanelImg;
				}
			}
			if (i < this.WeaponInfoCon.weapon_names.Count)
			{
				this.WeaponInfoCon.weapon_names[i].text = weaponInfoList[i].GetName();
			}
		}
	}

	public void SetListPos()
	{
		// Target row is the acquire count, moved one row further if that weapon is at max level.
		// Example: count 3 with weapon 3 maxed gives index 4, so y = -5675 + 190 × 4 = -4915.
		int index = Static.GetInstance.PlayerC.record.WeaponAcquireCount;
		if (index < Static.GetInstance.PlayerC.record.WeaponLevels.Length && Static.GetInstance.PlayerC.record.WeaponLevels[index] == WeaponManager.WEAPON_MAX_LEVEL)
		{
			index++;
		}
		if (index < 0)
		{
			index = 0;
		}
		float posY = WeaponUI.START_Y_POS + WeaponUI.DIFF_Y_POS * index;
		if (WeaponUI.END_Y_POS < posY)
		{
			posY = WeaponUI.END_Y_POS;
		}
		this.ListRect.anchoredPosition = Vector2.up * posY;
	}

	public void ShowGoldData()
	{
		List<WeaponInfo> weaponInfoList = Static.GetInstance.GetWeaponManager().WeaponInfoList;
		for (int i = 0; i < weaponInfoList.Count; i++)
		{
			// Rows before the acquire count get SetSpriteLine(true) on both button images, and
			// later rows get false. The max-upgrade image list is read with the same i, so it must
			// be at least as long as the upgrade image list.
			if (i < this.WeaponInfoCon.weapon_UpgradeButtonImgs.Count)
			{
				if (i < Static.GetInstance.PlayerC.record.WeaponAcquireCount)
				{
					Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_UpgradeButtonImgs[i]);
					Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[i]);
				}
				else
				{
					Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_UpgradeButtonImgs[i]);
					Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[i]);
				}
			}
		}
		int weaponAcquireCount = Static.GetInstance.PlayerC.record.WeaponAcquireCount;
		int nowLevel = Static.GetInstance.PlayerC.record.WeaponLevels[weaponAcquireCount];
		string goldText = string.Empty;
		// If GetMaxUpgradeWeapon leaves its refs untouched, the label repeats the current level
		// and the gold text stays empty.
		int resultMaxLevel = nowLevel;
		// A maxed current weapon keeps its buttons set and passes the max-upgrade offer to the
		// next row, labelled from level 0; with no next row, no offer is shown.
		if (nowLevel == WeaponManager.WEAPON_MAX_LEVEL)
		{
			int nextIndex = weaponAcquireCount + 1;
			Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_UpgradeButtonImgs[weaponAcquireCount]);
			Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[weaponAcquireCount]);
			if (nextIndex < this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs.Count)
			{
				if (Static.GetInstance.GetWeaponManager().GetMaxUpgradeWeapon(nextIndex, ref goldText, ref resultMaxLevel))
				{
					Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_UpgradeButtonImgs[nextIndex]);
					Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[nextIndex]);
				}
				else
				{
					Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_UpgradeButtonImgs[nextIndex]);
					Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[nextIndex]);
				}
				this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs[nextIndex].SetActive(true);
				this.WeaponInfoCon.weapon_MaxUpgrades[nextIndex].text = string.Format("Lv{0} -> Lv{1}", 0, resultMaxLevel);
				this.WeaponInfoCon.weapon_MaxUpgradeGolds[nextIndex].text = goldText;
			}
		}
		else
		{
			if (Static.GetInstance.GetWeaponManager().GetMaxUpgradeWeapon(weaponAcquireCount, ref goldText, ref resultMaxLevel))
			{
				Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_UpgradeButtonImgs[weaponAcquireCount]);
				Static.GetInstance.GetDataManager().SetSpriteLine(true, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[weaponAcquireCount]);
			}
			else
			{
				Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_UpgradeButtonImgs[weaponAcquireCount]);
				Static.GetInstance.GetDataManager().SetSpriteLine(false, this.WeaponInfoCon.weapon_MaxUpgradeButtonImgs[weaponAcquireCount]);
			}
			this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs[weaponAcquireCount].SetActive(true);
			this.WeaponInfoCon.weapon_MaxUpgrades[weaponAcquireCount].text = string.Format("Lv{0} -> Lv{1}", nowLevel, resultMaxLevel);
			this.WeaponInfoCon.weapon_MaxUpgradeGolds[weaponAcquireCount].text = goldText;
		}
	}

	/// <summary>
	/// Picks the same row as ShowGoldData, which is the current weapon, or the next one when the
	/// current weapon is maxed. It returns the GetMaxUpgradeWeapon result without touching the UI.
	/// </summary>
	public bool CheckNewUpgrade()
	{
		int weaponAcquireCount = Static.GetInstance.PlayerC.record.WeaponAcquireCount;
		int nowLevel = Static.GetInstance.PlayerC.record.WeaponLevels[weaponAcquireCount];
		bool result = false;
		string goldText = string.Empty;
		int resultMaxLevel = nowLevel;
		if (nowLevel == WeaponManager.WEAPON_MAX_LEVEL)
		{
			int nextIndex = weaponAcquireCount + 1;
			if (Static.GetInstance.GetWeaponManager().GetMaxUpgradeWeapon(nextIndex, ref goldText, ref resultMaxLevel))
			{
				result = true;
			}
		}
		else if (Static.GetInstance.GetWeaponManager().GetMaxUpgradeWeapon(weaponAcquireCount, ref goldText, ref resultMaxLevel))
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Needs SetUI first for the row lists and the level cache. BeforeWeaponLevel has
	/// WEAPON_TYPE.MAX entries, so the weapon list must not be longer.
	/// </summary>
	public void ShowData()
	{
		List<WeaponInfo> weaponInfoList = Static.GetInstance.GetWeaponManager().WeaponInfoList;
		for (int i = 0; i < weaponInfoList.Count; i++)
		{
			int level = 0;
			// Weapons with no saved level count as level 0, which also grays their name.
			if (i < Static.GetInstance.PlayerC.record.WeaponLevels.Length)
			{
				level = Static.GetInstance.PlayerC.record.WeaponLevels[i];
			}
			if (i < this.WeaponInfoCon.weapon_names.Count)
			{
				if (level > 0)
				{
					this.WeaponInfoCon.weapon_names[i].color = Color.white;
				}
				else
				{
					this.WeaponInfoCon.weapon_names[i].color = Color.gray;
				}
			}
			// Level, gold and attack texts are rebuilt only when the level differs from the cached
			// one.
			if (this.BeforeWeaponLevel[i] != level)
			{
				if (i < this.WeaponInfoCon.weapon_levels.Count)
				{
					this.WeaponInfoCon.weapon_levels[i].text = string.Format("Lv {0}", level);
				}
				if (i < this.WeaponInfoCon.weapon_upgradegolds.Count)
				{
					this.WeaponInfoCon.weapon_upgradegolds[i].text = Static.GetInstance.GetWeaponManager().GetStrWeaponUpgradeGold(i, level);
				}
				if (i < this.WeaponInfoCon.weapon_addattack.Count)
				{
					this.WeaponInfoCon.weapon_addattack[i].text = Static.GetInstance.GetWeaponManager().GetStrWeaponAddAttack(i);
				}
				if (i < this.WeaponInfoCon.weapon_attack.Count)
				{
					this.WeaponInfoCon.weapon_attack[i].text = Static.GetInstance.GetWeaponManager().GetStrResultWeaponAttack(i, level);
				}
				this.BeforeWeaponLevel[i] = level;
			}
			if (i < this.WeaponInfoCon.weapon_offobj.Count)
			{
				// Rows up to the acquire count are uncovered, and the next row is uncovered only
				// once the row before it is maxed, otherwise left as is; later rows are covered.
				// Example: count 2 uncovers rows 0 to 2, uncovers row 3 if row 2 is maxed, and
				// covers row 4 onward.
				if (Static.GetInstance.PlayerC.record.WeaponAcquireCount >= i)
				{
					if (this.WeaponInfoCon.weapon_offobj[i].activeSelf)
					{
						this.WeaponInfoCon.weapon_offobj[i].SetActive(false);
					}
				}
				else if (Static.GetInstance.PlayerC.record.WeaponAcquireCount + 1 == i)
				{
					if (i > 0)
					{
						int previousLevel = Static.GetInstance.PlayerC.record.WeaponLevels[i - 1];
						if (previousLevel == WeaponManager.WEAPON_MAX_LEVEL && this.WeaponInfoCon.weapon_offobj[i].activeSelf)
						{
							this.WeaponInfoCon.weapon_offobj[i].SetActive(false);
						}
					}
				}
				else if (!this.WeaponInfoCon.weapon_offobj[i].activeSelf)
				{
					this.WeaponInfoCon.weapon_offobj[i].SetActive(true);
				}
			}
			if (i < this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs.Count)
			{
				// All max-upgrade buttons are hidden here; ShowGoldData re-shows the one that
				// applies.
				this.WeaponInfoCon.weapon_MaxUpgradeButtonObjs[i].SetActive(false);
			}
			if (i < this.WeaponInfoCon.weapon_EquipTexts.Count)
			{
				if (i == Static.GetInstance.PlayerC.record.WeaponEquipIndex)
				{
					this.WeaponInfoCon.weapon_EquipTexts[i].gameObject.SetActive(true);
				}
				else
				{
					this.WeaponInfoCon.weapon_EquipTexts[i].gameObject.SetActive(false);
				}
			}
		}
		this.ShowGoldData();
	}

	/// <summary>
	/// Sets every row line active or inactive, starting near the acquired weapon and wrapping
	/// round, and pauses 0.2 seconds after each batch of eight.
	/// </summary>
	public IEnumerator ActiveLine(bool bRet)
	{
		int WeaponCount = this.WeaponInfoCon.weapon_obj.Count;
		int StartIndex = Static.GetInstance.PlayerC.record.WeaponAcquireCount - 1;
		if (StartIndex < 0)
		{
			StartIndex = 0;
		}
		// The upper clamp runs last and wins. Example: 20 lines and acquire count 18 give start
		// 17, clamped to 13, so rows 13 to 19 are visited, then rows 0 to 12.
		if (StartIndex > WeaponCount - 7)
		{
			StartIndex = WeaponCount - 7;
		}
		int RunIndex = 0;
		for (int i = StartIndex; i < StartIndex + WeaponCount; i++)
		{
			int Index = i % WeaponCount;
			this.WeaponInfoCon.weapon_obj[Index].SetActive(bRet);
			RunIndex++;
			// RunIndex passes 7 after the eighth row, so the pauses come every eight rows.
			if (RunIndex > 7)
			{
				yield return new WaitForSeconds(0.2f);
				RunIndex = 0;
			}
		}
		yield break;
	}
}
