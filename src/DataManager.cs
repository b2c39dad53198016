/*
 * Holds inspector-assigned sprite, animator and costume arrays plus text color strings, and hands
 * them out through lookup methods. The index getters return null past the end of their array,
 * while the random getters pick one element uniformly. SetSpriteLine switches a UI Image between
 * two line-button sprites, which it reads from the DataManager reached through the Static
 * singleton rather than from this instance. ConnectEventInfo stores an event's Korean and English
 * names with time and reward numbers, and picks the name by the current language.
 */
using UnityEngine;
using UnityEngine.UI;
public class DataManager : MonoBehaviour
{
    public Sprite[] QuestDataImgs; //퀘스트 리스트이미지
    public Sprite[] ArrowPanelImgs;
    public Sprite[] FriendPanelImgs;
    public Sprite[] GrowthPanelImgs;
    public Sprite[] ArrowImgs;
    public Sprite[] CurrencyImgs;
    public Sprite[] StageSprites;
    public Sprite[] DungeonStageSprites;
    public Sprite[] GrowthImgs;
    public Sprite[] ItemImgs;
    public Sprite[] ItemJewelImgs;
    public Sprite[] ItemPackgeImgs;
    public Sprite[] SkillImgs;
    public Sprite[] CostumeImgs;
    public Sprite[] TreasureImgs;
    public Sprite[] DungeonImgs;
    public RuntimeAnimatorController[] EnemyAnim;
    public RuntimeAnimatorController[] BossEnemyAnim;
    public RuntimeAnimatorController[] DungeonAnims;
    public Sprite[] PlayerBuffs;
    public PlayerCostumeInfo[] CostumeDatas;
    public Sprite EnableSelectButton;
    public Sprite NoneSelectButton;
    public Sprite EnableLineButton;
    public Sprite NoneLineButton;
    public Color White;
    public Color AlphaWhite;
    #region colors
    /// <summary>
    /// Each value is a hex string in #RRGGBBAA order, and every one ends in FF, so all of them are
    /// fully opaque.
    /// </summary>
    internal string text_white = "#FFFFFFFF";
    internal string text_green = "#15C433FF";
    internal string text_red = "#FD1414FF";
    internal string text_whiteblue = "#AA9FFFFF";
    internal string text_blue = "#7D88FBFF";
    internal string text_gray = "#BDBDBDFF";
    internal string text_deepyellow = "#D3C725FF";
    internal string text_magicblue = "#94BEFFFF";
    #endregion
    /// <summary>
    /// Only the upper bound is checked, and every index getter below follows the same rule. With 5
    /// sprites, index 5 or more returns null and index 4 returns the last one. A negative index
    /// still throws IndexOutOfRangeException.
    /// </summary>
    public Sprite GetQuestImg(int index)
    {
        if (QuestDataImgs.Length <= index)
        {
            return null;
        }
        return QuestDataImgs[index];
    }
    public Sprite GetArrowPanelImg(int index)
    {
        if (ArrowPanelImgs.Length <= index)
        {
            return null;
        }
        return ArrowPanelImgs[index];
    }
    public Sprite GetArrowImg(int index)
    {
        if (ArrowImgs.Length <= index)
        {
            return null;
        }
        return ArrowImgs[index];
    }
    public Sprite GetFriendPanelImg(int index)
    {
        if (FriendPanelImgs.Length <= index)
        {
            return null;
        }
        return FriendPanelImgs[index];
    }
    public Sprite GetCurrencyImg(int index)
    {
        if(CurrencyImgs.Length <= index)
        {
            return null;
        }
        
        return CurrencyImgs[index];
    }
    public Sprite GetGrowthImgs(int index)
    {
        if (GrowthImgs.Length <= index)
        {
            return null;
        }
        return GrowthImgs[index];
    }
    public Sprite GetItemImgs(int index)
    {
        if (ItemImgs.Length <= index)
        {
            return null;
        }
        return ItemImgs[index];
    }
    public Sprite GetItemJewelImgs(int index)
    {
        if (ItemJewelImgs.Length <= index)
        {
            return null;
        }
        return ItemJewelImgs[index];
    }
    public Sprite GetItemPackageImgs(int index)
    {
        if(ItemPackgeImgs.Length <= index)
        {
            return null;
        }
        return ItemPackgeImgs[index];
    }
    public Sprite GetSkillImgs(int index)
    {
        if (SkillImgs.Length <= index)
        {
            return null;
        }
        return SkillImgs[index];
    }
    public Sprite GetCostumeImgs(int index)
    {
        if (CostumeImgs.Length <= index)
        {
            return null;
        }
        return CostumeImgs[index];
    }
    public Sprite GetTreasureImg(int index)
    {
        if (TreasureImgs.Length <= index)
        {
            return null;
        }
        return TreasureImgs[index];
    }
    public Sprite GetDungeonImg(int index)
    {
        if (DungeonImgs.Length <= index)
        {
            return null;
        }
        return DungeonImgs[index];
    }
    public RuntimeAnimatorController GetRandNormalEnemy()
    {
        // The int overload of Random.Range excludes its maximum, so each of the Length elements is
        // equally likely. The array must hold at least one element, because Range(0, 0) returns 0
        // and indexing an empty array throws.
        return EnemyAnim[Random.Range(0, EnemyAnim.Length)];
    }
    public RuntimeAnimatorController GetRandBossEnemy()
    {
        return BossEnemyAnim[Random.Range(0, BossEnemyAnim.Length)];
    }
    public Sprite GetRandStage()
    {
        return StageSprites[Random.Range(0, StageSprites.Length)];
    }
    /// <summary>
    /// Like GetRandStage, this picks a random element and takes no index. It needs a non-empty
    /// DungeonStageSprites.
    /// </summary>
    public Sprite GetDungeonStage()
    {
        return DungeonStageSprites[Random.Range(0, DungeonStageSprites.Length)];
    }
    public RuntimeAnimatorController GetDungeonEnemy(int index)
    {
        // This is the same upper-bound-only rule as the sprite getters, written the other way
        // round. For example, with 3 controllers, index 3 returns null.
        if (index >= DungeonAnims.Length)
        {
            return null;
        }
        return DungeonAnims[index];
    }
    public Sprite GetPlayerBuff(PLAYER.BUFF pb)
    {
        // The enum's integer value is used directly as the array position, so PlayerBuffs must be
        // ordered to match PLAYER.BUFF. No bounds check is made, so an enum value at or beyond
        // Length throws.
        return PlayerBuffs[(int)pb];
    }
    #region Toggle ButtonSprite
    /// <summary>
    /// True shows EnableLineButton and false shows NoneLineButton. The sprite is written only when
    /// it differs from the target, so a call that matches the current state changes nothing.
    /// </summary>
    public void SetSpriteLine(bool bEnable ,Image img)
    {
        if(bEnable)
        {
            if(img.sprite != Static.GetInstance.GetDataManager().EnableLineButton)
            {
                img.sprite = Static.GetInstance.GetDataManager().EnableLineButton;
            }
        }
        else
        {
            if (img.sprite != Static.GetInstance.GetDataManager().NoneLineButton)
            {
                img.sprite = Static.GetInstance.GetDataManager().NoneLineButton;
            }
        }
    }
    #endregion
}
public class ConnectEventInfo
{
    public string name;
    public string name_en;
    public int time;
    public int reward_type;
    public int reward_value;
    
    /// <summary>
    /// The language is read on every call, so the returned name follows the language that is active
    /// at that moment.
    /// </summary>
    public string GetName()
    {
        ETC.LANGUAGE cur_language = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch(cur_language)
        {
            case ETC.LANGUAGE.KOREAN:
                return name;
            case ETC.LANGUAGE.ENGLISH:
                return name_en;
            // Any language other than Korean or English falls back to the Korean name field.
            default:
                return name;
        }
    }
}
