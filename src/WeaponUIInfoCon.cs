/*
 * A plain container of public lists of Unity UI Images, Texts, Buttons and GameObjects, each
 * created empty with the object; it has no methods, so the code that fills it decides what each
 * index means.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponUIInfoCon
{
    public List<Image> weapon_imgs = new List<Image>();
    public List<Text> weapon_names = new List<Text>();
    public List<Text> weapon_levels = new List<Text>();
    public List<Text> weapon_upgradegolds = new List<Text>();
    public List<Text> weapon_addattack = new List<Text>();
    public List<Text> weapon_attack = new List<Text>();
    public List<GameObject> weapon_MaxUpgradeButtonObjs = new List<GameObject>();//최대강화꺼내미

    //강화
    public List<Image> weapon_MaxUpgradeButtonImgs = new List<Image>();
    /// <summary>
    /// Every list is filled separately, so a shorter list here than weapon_imgs is not caught by
    /// this class.
    /// </summary>
    public List<Image> weapon_UpgradeButtonImgs = new List<Image>();
    public List<Text> weapon_MaxUpgrades = new List<Text>();
    public List<Text> weapon_MaxUpgradeGolds = new List<Text>();

    public List<Text> weapon_EquipTexts = new List<Text>();

    /// <summary>
    /// These three button lists are independent; nothing links weapon_button[i] to
    /// weapon_max_button[i] or weapon_equip_button[i].
    /// </summary>
    public List<Button> weapon_button = new List<Button>();//강화버튼
    public List<Button> weapon_max_button = new List<Button>();
    public List<Button> weapon_equip_button = new List<Button>();
    public List<GameObject> weapon_offobj = new List<GameObject>();//접히는곳
    /// <summary>
    /// Being public fields, the lists can be replaced or cleared by any caller.
    /// </summary>
    public List<GameObject> weapon_obj = new List<GameObject>();

}
