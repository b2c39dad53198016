using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar (quest time, companion cooldown, enemy HP, volume) drawn by the filled Image on the same
/// object; ShowCoolTime sets the filled part, 0 to 1 (the enemy's HP ratio comes as a double).
/// </summary>
public class CoolTimeButton : MonoBehaviour {

    Image BarImg;

    public void ShowCoolTime(double ratio)
    {
        // Looked up on first use, since bars on hidden panels are filled before they ever wake.
        if (BarImg == null)
            BarImg = GetComponent<Image>();
        BarImg.fillAmount = (float)ratio;
    }
}
