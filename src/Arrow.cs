/*
 * Pooled projectile: Shot resets and launches the Rigidbody2D, and a coroutine restarted on each
 * enable turns it toward its velocity every 0.1 seconds. A trigger from a collider in layer_mask
 * runs TriggerProcess, which damages any EnemyController, plays sounds or a stun, and spawns a hit
 * effect. Except on a piercing arrow's first hit, it then returns the object to the pool for
 * FireType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arrow : MonoBehaviour
{
    protected Rigidbody2D rigid;
    public Transform EffectPos;

    public float LifeTime = 0;
    public float xForce = 0f;
    public float yForce = 0f;
    public float Force = 0f;
    public bool bShot = false;
    public int ReflectCount = 0;
    public int PierceCount = 0;
    public int TurnCount = 0;
    public bool bWeak = false;
    public float ArrowAngle;
    public GreateValue ArrowAttack;
    public float EnemyPush = 0;
    public bool bEnemyPierce = false;  //타격시 넘어가는지 여부
    /// <summary>
    /// Triggers handled since the last OnEnable; while it is zero, a piercing arrow survives its
    /// hit.
    /// </summary>
    private int TrrigerCount = 0;   //몇번째 추가되었는지
    /// <summary>
    /// Selects the critical sound, doubles the effect scale and lengthens the YELLOWBALL stun.
    /// </summary>
    public bool bCritical = false;

    /// <summary>
    /// Only colliders on these layers reach TriggerProcess.
    /// </summary>
    public LayerMask layer_mask; //체크할 Layer

    public OBJ.EFFECT_TYPE EffectType;
    public OBJ.FIREOBJ_TYPE FireType;

    private SpriteRenderer sr;

    protected HashSet<uint> DmgEnemyList = new HashSet<uint>();
    
    /// <summary>
    /// One instance is reused by every SecProcess loop.
    /// </summary>
    private WaitForSeconds Wait = new WaitForSeconds(0.1f);

    protected void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Deactivation in ReturnObj stops the coroutine, so each reuse from the pool gets exactly one
    /// rotation loop.
    /// </summary>
    void OnEnable()
    {        
        TrrigerCount = 0;
        StartCoroutine(SecProcess());
    }
    
    void OnDisable()
    {     
    }

    /// <summary>
    /// Rotation lags the velocity by up to 0.1 seconds; Quaternion.Euler reads the angle as degrees
    /// about z.
    /// </summary>
    IEnumerator SecProcess()
    {
        while (true)
        {
            float Angle = Processing.GetAngle(rigid.velocity.x, rigid.velocity.y);
            transform.rotation = Quaternion.Euler(0f,0f,Angle);
            yield return Wait;  
        }    
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        // Single bit for the collider's layer, e.g. layer 8 gives 256; the AND keeps it only if
        // layer_mask has that bit.
        int colLayerMask = (1 << collision.gameObject.layer);
        if ((layer_mask.value & colLayerMask) == colLayerMask)
        {
            TriggerProcess(collision);
        }
    }

    public virtual void TriggerProcess(Collider2D col)
    {
        EnemyController enemy = col.gameObject.GetComponent<EnemyController>();
        // A missing or destroyed component converts to false; sounds and stun need SetDamage to
        // return true.
        if (enemy && enemy.SetDamage(ArrowAttack,bCritical, true))
        {
            switch (EffectType)
            {
                case OBJ.EFFECT_TYPE.ATTACK:
                case OBJ.EFFECT_TYPE.SKULLATTACK:
                case OBJ.EFFECT_TYPE.MAGIC:
                case OBJ.EFFECT_TYPE.GOLD:
                case OBJ.EFFECT_TYPE.FIREATTACK:
                case OBJ.EFFECT_TYPE.ICEATTACK:
                case OBJ.EFFECT_TYPE.HONEYATTACK:
                case OBJ.EFFECT_TYPE.CHERRY:
                {
                    if (bCritical)
                    {
                        Static.GetInstance.GetSoundManager().OneShotEnemySound(SOUND.ENEMY.CRITICAL_HIT);
                    }
                    else
                    {
                        Static.GetInstance.GetSoundManager().OneShotEnemySound(SOUND.ENEMY.HITED);
                    }
                    
                    break;
                }
                case OBJ.EFFECT_TYPE.YELLOWBALL:
                {   
                    if (bCritical)
                    {
                        // Stun length is 7 times Time.timeScale, truncated: 10 at a timeScale of
                        // 1.5.
                        if (Static.GetInstance.PlayerC.RangeCheck()) //플레이어와 범위 안에 있어야함
                        {
                            enemy.SetDebuff(ENEMY.DEBUFF.STURN, (int)(7f* Time.timeScale));
                        }
                        
                        Static.GetInstance.GetSoundManager().OneShotEnemySound(SOUND.ENEMY.CRITICAL_HIT);
                    }
                    else
                    {
                        // Here it is 4 times timeScale, 6 at 1.5; out of range, no sound plays at
                        // all.
                        if (Static.GetInstance.PlayerC.RangeCheck()) //플레이어와 범위 안에 있어야함
                        {
                            enemy.SetDebuff(ENEMY.DEBUFF.STURN, (int)(4f* Time.timeScale));

                            Static.GetInstance.GetSoundManager().OneShotEnemySound(SOUND.ENEMY.HITED);
                        }
                    }
                    break;
                }
            }
        }

        // Runs for every trigger that passed the layer test, even when no enemy was hit.
        ArrowDamageEffect(EffectType);

        // A piercing arrow survives only its first trigger; OnEnable resets TrrigerCount for each flight.
        if (TrrigerCount == 0 && bEnemyPierce) //관통형이고 처음부딪히는놈이면
        {
        }
        else
        {
            ReturnObj();
        }
                    
        TrrigerCount += 1;
    }

    /// <summary>
    /// Scale is 0.1, or 0.15 for the listed types, then doubled on a critical hit to 0.2 or 0.3.
    /// </summary>
    public void ArrowDamageEffect(OBJ.EFFECT_TYPE type)
    {
        float scale = 0.1f;

        switch (type)
        {
            case OBJ.EFFECT_TYPE.MAGIC: 
            case OBJ.EFFECT_TYPE.GOLD:
            case OBJ.EFFECT_TYPE.ICEATTACK:
            case OBJ.EFFECT_TYPE.HONEYATTACK:
            case OBJ.EFFECT_TYPE.CHERRY:
            {
                scale = 0.15f;
                break;
            }
        }

        if (bCritical)
        {
            CommonLogic.EffectPrint(type, EffectPos.position, scale*2, true);
        }
        else
        {
            CommonLogic.EffectPrint(type, EffectPos.position, scale, true);
        }
    }

    /// <summary>
    /// The activeSelf guard keeps a repeat call on an inactive object from pushing it to the pool
    /// again.
    /// </summary>
    public void ReturnObj()
    {
        if (gameObject.activeSelf)
        {
            rigid.Sleep();
            rigid.velocity = Vector2.zero;
            rigid.MoveRotation(0);
            gameObject.SetActive(false);
            Static.GetInstance.GetPoolManager().GetFireObjPool(FireType).push(gameObject);   
        }
    }

    /// <summary>
    /// Force acts along the normalized (x, y): x 3, y 4 gives (0.6, 0.8) times Force; a zero vector
    /// adds none.
    /// </summary>
    public void Shot(Vector3 pos, float Angle, float x,float y)
    {
        rigid.Sleep();
        rigid.velocity = Vector2.zero;
        transform.position = pos;
        ArrowAngle = Angle;
        rigid.AddForce(new Vector2(x, y).normalized * Force); 
        transform.rotation = Quaternion.Euler(0f,0f,ArrowAngle);
    }

    /// <summary>
    /// Always pushes along world +x; Angle only sets the starting rotation until SecProcess runs.
    /// </summary>
    public void Shot(Vector3 pos, float Angle)
    {
        rigid.Sleep();
        rigid.velocity = Vector2.zero;
        transform.position = pos;
        ArrowAngle = Angle;

        rigid.AddForce(Vector2.right * Force); 
        transform.rotation = Quaternion.Euler(0f,0f,ArrowAngle);
    }

    public void SetSprite(Sprite sp)
    {
        sr.sprite = sp;
    }
}
