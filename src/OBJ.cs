namespace OBJ
{
    /// <summary>
    /// OK shows one button, YES_NO two; OK is 0, the default of a new MsgValue.
    /// </summary>
    public enum MSGBOX_TYPE { OK, YES_NO }

    /// <summary>
    /// Index of PoolManager.FireObjs: the player's arrow, the monk's yellow ball, the magician's fire ball.
    /// </summary>
    public enum FIREOBJ_TYPE { NORMAL_ARROW, YELLOW_BALL, FIRE_BALL, MAX }

    /// <summary>
    /// Index of PoolManager.EffectObjs: the arrow hits in weapon order (GetPlayerArrowEffect), then
    /// the monk's ball and the warlock's black ball.
    /// </summary>
    public enum EFFECT_TYPE { ATTACK, ICEATTACK, FIREATTACK, GOLD, SKULLATTACK, MAGIC, HONEYATTACK, CHERRY, YELLOWBALL, BLACKBALL, MAX }

    /// <summary>
    /// Index of PoolManager.ViewObjs, the floating texts.
    /// </summary>
    public enum VIEW_TYPE { DAMAGE, GOLD, JEWEL, POINT, MAX }

    /// <summary>
    /// RegenManager's stage state; NONE (0) is the state of a fresh manager.
    /// </summary>
    public enum STAGE_STATE { NONE, REGEN, STAGE_COMPLETE }
}
