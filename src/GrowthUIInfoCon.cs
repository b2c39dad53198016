/*
 * A plain holder of public lists of UI Images, Texts, Buttons and GameObjects, each created empty
 * with the object.
 */
using UnityEngine;
using UI;
using ETC;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// It has no methods, so whatever code fills these lists decides their order and lengths.
/// </summary>
public class GrowthUIInfoCon
{

	/// <summary>
	/// Nothing here keeps the lists the same length or ties index i of one list to index i of
	/// another.
	/// </summary>
	public List<Image> growth_imgs =new List<Image>();
	public List<Image> growth_currency_imgs =new List<Image>();
	public List<Text> growth_names =new List<Text>();
	public List<Text> growth_ability =new List<Text>();
	public List<Text> growth_levels =new List<Text>();
	public List<Text> growth_upgrades =new List<Text> ();
	public List<Text> growth_10upgrades =new List<Text> ();
	public List<Text> growth_10levelupcounts =new List<Text> ();
	public List<Text> growth_stats =new List<Text> ();
	public List<Text> growth_stage =new List<Text> ();

	public List<Button> growth_buttons =new List<Button> ();
	public List<Button> growth_10buttons =new List<Button> ();

	public List<GameObject> growth_obj =new List<GameObject>();
}
