/*
 * Holds the sound-option widgets that RankingUI collects, each list indexed by the
 * PLAYER.SOUNDOPTION value it controls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SoundUI
{
    public List<Button> MinusButton = new List<Button>();
    public List<Button> PlusButton = new List<Button>();
    public List<Button> MuteButton = new List<Button>();
    public List<Image> CheckImg = new List<Image>();
    public List<CoolTimeButton> VolumeBars = new List<CoolTimeButton>();
    public List<Text> VolumeTexts = new List<Text>();
}
