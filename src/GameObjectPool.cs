/*
 * Generic queue of reusable objects built by a caller-supplied factory, which receives RegistObj
 * as its template. The constructor creates count objects up front, pop creates another count when
 * the queue is empty, and push returns objects for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 오브젝트 풀 클래스
public class GameObjectPool<T> where T : class {

    public delegate T Func(T GObj);

    short count;

    Queue<T> Container;

    Func create_fn;

    bool bCreatePop;

    public T RegistObj;

    public GameObjectPool(short count, T Register, Func fn, bool bPop = false)
    {
        this.count = count;
        this.RegistObj = Register;

        this.create_fn = fn;

        this.bCreatePop = bPop;

        Container = new Queue<T>(count);

        allocate(bCreatePop);
    }

    void allocate(bool bPop)
    {
        for (int i = 0; i < count; ++i)
        {
            // 생성자 함수를 호출 합니다.
            Container.Enqueue(create_fn(RegistObj));

            // With bPop set, each new object is dequeued right after it is enqueued and the result
            // is dropped, so the queue ends empty.
            if (bPop == true)
                pop();
        }
    }

    public T pop()
    {
        // Refill when empty so Dequeue never throws; the refill keeps what it creates.
        if (Container.Count <= 0)
        {
            allocate(false);
        }

        return Container.Dequeue();
    }

    public void push(T obj)
    {
        Container.Enqueue(obj);
    }
}
