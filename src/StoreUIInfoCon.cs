/*
 * Holds the store panel's image, text and button references as parallel lists, one entry per item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/******************************************************//**
 * @brief		상점 UI 항목 모음 Class
**********************************************************/
public class StoreUIInfoCon
{
    public List<Image> store_imgs = new List<Image>(); 
    /// <summary>
    /// Price icons are kept apart from the item images in store_imgs.
    /// </summary>
    public List<Image> store_price_img = new List<Image>();

    public List<Text> store_names = new List<Text>();
    public List<Text> store_scripts = new List<Text>(); 
    public List<Text> store_prices = new List<Text>();
    public List<Button> store_buttons = new List<Button>();
}
