/*
 * Small math and random helpers. GetAngle returns a direction in degrees, and Rand gives a
 * per-thousand chance roll. The two array classes build shuffled integer sequences, one handing
 * values out in order with wraparound and the other reading them by position.
 */
using UnityEngine;
using System;
public class Processing
{
    public Processing()//최초 1회 할 경우도 존재하니 비어두지 마시고 이렇게 할당지어주세요
    {

    }

    /// <summary>
    /// Uses only x and y, so z differences are ignored.
    /// </summary>
    public static float GetAngle(Vector3 vStart, Vector3 vEnd)//좌표로 각도를 계산한다
    {

        Vector3 v = vEnd - vStart;
        return GetAngle(v.x, v.y);
    }

    /// <summary>
    /// Atan2 gives (-180, 180], and negative results are moved up by 360, giving [0, 360). For
    /// example, (0, -1) gives -90, which becomes 270.
    /// </summary>
    public static float GetAngle(float x, float y)
    {
        float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;

        if (angle < 0)
        {

            angle = 180 + (180 + angle);
        }

        return angle;
    }



}
public class Rand
{
    public Rand()//최초 1회 할 경우도 존재하니 비어두지 마시고 이렇게 할당지어주세요
    {

    }

    /// <summary>
    /// The roll is an integer from 0 to 1000 inclusive, 1001 outcomes, so the chance is (value + 1)
    /// / 1001. For example, 500 gives 501/1001, 1000 or more always succeeds, and 0 or less always
    /// fails.
    /// </summary>
    public static bool RandCheck(int value)
    {
        if(value <= 0)
        {
            return false;
        }

        int nrand = UnityEngine.Random.Range(0, 1001);

        if (nrand <= value)
        {
            return true;
        }

        return false;
    }

}
public class NonOverLapRand
{
    int[] Array;
    int index;
    int MaxArray = 0;
    bool bAutoShuffle;

    public NonOverLapRand()
    {

    }

    /// <summary>
    /// Fills 0 to Max - 1 and shuffles. The read position is not reset here.
    /// </summary>
    public void Init(int Max, bool AutoShuffle = true)
    {
        MaxArray = Max;
        Array = new int[Max];
        bAutoShuffle = AutoShuffle;

        for (int i = 0; i < Array.Length; i++)
        {
            Array[i] = i;
        }
        Shuffle();
    }

    public void Shuffle()
    {
        for (int i = 0; i < Array.Length; i++)
        {
            int Index = UnityEngine.Random.Range(0, MaxArray);
            int Temp = Array[i];
            Array[i] = Array[Index];
            Array[Index] = Temp;
        }
    }

    /// <summary>
    /// Hands out values in array order, so no value repeats within one pass. After Max reads the
    /// position wraps to 0 and, with auto shuffle on, the order is reshuffled.
    /// </summary>
    public int GetValue()
    {
        int RetValue = Array[index];
        index++;

        if(index >= MaxArray)
        {
            index = index % MaxArray;
            if (bAutoShuffle)
                Shuffle();
        }

        return RetValue;
    }
}
public class RandomArray
{
    public int[] Arrays; 
    int MaxArray = 0;

    public RandomArray()
    {

    }

    /// <summary>
    /// Max is a count, not an upper bound. For example, Init(5, 3) yields a shuffled 5, 6, 7.
    /// </summary>
    public void Init(int Min, int Max)
    {
        MaxArray = Max;
        Arrays = new int[Max];

        for (int i = 0; i < Arrays.Length; i++)
        {
            Arrays[i] = i + Min;
        }
        Shuffle();
    }

    public void Shuffle()
    {
        for (int i = 0; i < Arrays.Length; i++)
        {
            int Index = UnityEngine.Random.Range(0, MaxArray);
            int Temp = Arrays[i];
            Arrays[i] = Arrays[Index];
            Arrays[Index] = Temp;
        }
    }

    /// <summary>
    /// An index past the end returns 0, which cannot be told apart from a stored 0 when Min is 0 or
    /// less.
    /// </summary>
    public int GetData(int index)
    {
        if (Arrays.Length <= index)
            return 0;

        return Arrays[index];
    }
}
