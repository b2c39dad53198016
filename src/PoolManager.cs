/*
 * Builds the object pools the game draws from. Two pools of plain data objects are made in Awake.
 * The GameObject pools for fire, effect and view objects, enemies and gold boxes are made only
 * when ObjCreate is called. Each GameObject pool clones its prefab and deactivates the clone, and
 * the typed getters find a pool by its enum index. ObjCreate has to run before any getter or the
 * EnemyObjPool and GolBoxObjPool fields are used; until then they hold null.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour {

    /// <summary>
    /// Prefabs indexed by OBJ.FIREOBJ_TYPE, OBJ.VIEW_TYPE and OBJ.EFFECT_TYPE. InitArrayPool pairs
    /// enum slot i with element i, so each array needs at least the enum's MAX entries.
    /// </summary>
    public UnityEngine.GameObject[] FireObjs;
    public UnityEngine.GameObject[] ViewObjs;
    public UnityEngine.GameObject[] EffectObjs;

    public GameObjectPool<MsgValue> MsgValuePool;
    public GameObjectPool<ViewInfo> ViewInfoPool; 
    public GameObject EnemyObj;
    public GameObjectPool<UnityEngine.GameObject> EnemyObjPool;
    public GameObject GolBoxObj;
    public GameObjectPool<UnityEngine.GameObject> GolBoxObjPool;

    /// <summary>
    /// One pool per enum value, sized by the enum's MAX; every slot stays null until ObjCreate
    /// fills it.
    /// </summary>
    GameObjectPool<UnityEngine.GameObject>[] FireObjPools = new GameObjectPool<UnityEngine.GameObject>[(int)OBJ.FIREOBJ_TYPE.MAX];
    GameObjectPool<UnityEngine.GameObject> [] ViewObjPools = new GameObjectPool<UnityEngine.GameObject>[(int)OBJ.VIEW_TYPE.MAX];
    GameObjectPool<UnityEngine.GameObject> [] EffectObjPools = new GameObjectPool<UnityEngine.GameObject>[(int)OBJ.EFFECT_TYPE.MAX];


    public delegate UnityEngine.GameObject NewFunc();



    void Awake() {
        // Both factories ignore their argument and build a fresh object; a new MsgValue starts
        // with empty text and white colour.
        MsgValuePool = new GameObjectPool<MsgValue>( 20, new MsgValue("None") , (msg) => { MsgValue value=new MsgValue( string.Empty ); value.color=Color.white; return value; }, false );
        ViewInfoPool = new GameObjectPool<ViewInfo>( 20, new ViewInfo() , (view) => { return new ViewInfo(); }, false );
    }

    void InitArrayPool(ref UnityEngine.GameObject[] objs, ref GameObjectPool<UnityEngine.GameObject>[] ObjPools, short NewCount)
    {
        // If the prefab array is shorter than the enum, the loop stops after requesting quit, and
        // the remaining slots stay null.
        for(int i=0; i<ObjPools.Length; ++i) {
            if(objs.Length <= i) {
                Debug.Log("InitArrayPool obj length" );
                Application.Quit();
                break;
            }

            // The factory clones the prefab with Instantiate and deactivates the copy, so a pooled
            // object stays hidden until a caller activates it.
            ObjPools[i] = new GameObjectPool<UnityEngine.GameObject>(NewCount, objs[i], (original) => {
                UnityEngine.GameObject go = Instantiate(original);
                go.SetActive( false );
                return go;
            }, false );
        }
    }
    /// <summary>
    /// ref is required here because the pool field itself is replaced; InitArrayPool only writes
    /// into the array's elements.
    /// </summary>
    void InitPool(ref UnityEngine.GameObject obj, ref GameObjectPool<UnityEngine.GameObject> ObjPool, short NewCount)
    {
        ObjPool = new GameObjectPool<UnityEngine.GameObject>(NewCount, obj, (original) => {
            UnityEngine.GameObject go = Instantiate(original);
            go.SetActive( false );
            return go;
        }, false );
    }

    /// <summary>
    /// Pool sizes passed: 40 per fire type, 20 per effect, 10 enemies, 10 gold boxes, 50 per view
    /// type.
    /// </summary>
    public void ObjCreate() {
        InitArrayPool( ref FireObjs, ref FireObjPools, 40 );
        InitArrayPool( ref EffectObjs, ref EffectObjPools, 20 );
        InitPool( ref EnemyObj, ref EnemyObjPool, 10 );
        InitPool( ref GolBoxObj, ref GolBoxObjPool, 10 );
        InitArrayPool( ref ViewObjs, ref ViewObjPools, 50 );
    }


    /// <summary>
    /// Returns null for an index past the array, and also returns null when ObjCreate has not yet
    /// filled the slot.
    /// </summary>
    public GameObjectPool<UnityEngine.GameObject> GetFireObjPool(OBJ.FIREOBJ_TYPE fire_type) {
        int itype = (int)fire_type;
        if(FireObjPools.Length <= itype) return null;

        return FireObjPools[itype];
    }
    public GameObjectPool<UnityEngine.GameObject> GetEffectPool(OBJ.EFFECT_TYPE effect_type) {
        int itype = (int)effect_type;
        if(EffectObjPools.Length <= itype) return null;

        return EffectObjPools[itype];
    }
    public GameObjectPool<UnityEngine.GameObject> GetViewObjPool(OBJ.VIEW_TYPE view_type) {
        int itype = (int)view_type;
        if(ViewObjPools.Length <= itype) return null;

        return ViewObjPools[itype];
    }

}
