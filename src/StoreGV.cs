/*
 * Represents large currency amounts as base-1000 digit groups, with one int per grade in
 * StoreGV.GValues and slot 0 as the lowest. GreateValue is the compact form used for input and
 * display: a grade plus a value normally below 1000. Add and Delete apply a GreateValue to the
 * slots, carry or borrow between neighbouring slots, and then call ViewCheck to rebuild
 * CurrentGValue from the highest non-zero slot.
 */
using UnityEngine;


//===================================================
// Name : StoreGV
// Desc : Gold(Pt) 저장 단위
//===================================================
public class StoreGV {
	/// <summary>
	/// Display value derived from GValues; it is current only after ViewCheck, which Add and Delete
	/// call at their end.
	/// </summary>
	public GreateValue CurrentGValue = new GreateValue();
	public int[] GValues = new int[(int)ETC.GRATEVALUE_GRADE.MAX];
	
	
	public StoreGV()
	{
	}
		
	public void Init()
	{
		for (int i = 0; i < (int)ETC.GRATEVALUE_GRADE.MAX; i++)
		{
			GValues[i] = 0;
		}
		CurrentGValue.Init();
	}

	
	public void Add(GreateValue add)
	{
		// Above grade 0, the whole part goes to that slot and three fractional digits go to the
		// slot below: adding 3.25 at grade 2 adds 3 to GValues[2] and 250 to GValues[1].
		int iGrade = (int)add.grade;		
		int EndIndex = 0;
		if (iGrade <= 0)
		{
			GValues[iGrade] += (short)add.value;
		}else{
			int iWhole = (int)add.value;
			double dRemaind = add.value - Mathf.Floor((float)add.value);
			int iRemaind = (int)(dRemaind * 1000);
			GValues[iGrade] += iWhole;
			GValues[iGrade - 1] += iRemaind;
			EndIndex = iGrade - 1;
		}
		
		// A single upward pass, so a carry can ripple. With GValues[0]=1000 and GValues[1]=999,
		// slot 0 becomes 0, slot 1 reaches 1000 and carries into slot 2 on the next iteration. The
		// top slot is never carried out of.
		for (int i = EndIndex; i < (int)ETC.GRATEVALUE_GRADE.MAX; i++)
		{
			int Carry = i + 1;
			if (GValues[i] >= 1000 && Carry < (int)ETC.GRATEVALUE_GRADE.MAX)
			{
				int CarryCheck = GValues[i] / 1000;
				GValues[i] = GValues[i] % 1000;
				GValues[Carry] += CarryCheck;
			}
		}

		ViewCheck();
	}

	public bool Delete(GreateValue del)
	{
		
		// Refused, with the slots unchanged, when the current amount is zero or del is at least
		// the current amount, so subtracting exactly the whole balance returns false.
		if (CurrentGValue.value <= 0)
			return false;
		if (CurrentGValue <= del)
			return false;		
		
		int iGrade = (int)del.grade;
		int StartIndex = 0;
		if (iGrade <= 0)
		{
			GValues[iGrade] -= (int)del.value;
		}else{
			int iWhole = (int)del.value;
			double dRemaind = del.value - Mathf.Floor((float)del.value);
			int iRemaind = (int)(dRemaind * 1000);
			GValues[iGrade] -= iWhole;
			GValues[iGrade - 1] -= iRemaind;
			StartIndex = iGrade - 1;
		}

		for (int i = StartIndex; i < (int)ETC.GRATEVALUE_GRADE.MAX; i++)
		{
			
			int Carry = i + 1;
			// A negative slot borrows from the slot above it; the Carry bound keeps the top slot
			// out of this step.
			if (GValues[i] < 0 && Carry < (int)ETC.GRATEVALUE_GRADE.MAX)
			{
				if (GValues[i] > -1000)
				{
					if (GValues[i] < 0)
					{
						if (GValues[Carry] >= 1)
						{
							GValues[Carry] -= 1;
							GValues[i] += 1000;
						}
						// When the slot above is left at 0, it is refilled from the slot after it,
						// so one step reaches at most two grades up.
						if (GValues[Carry] == 0)
						{
							int MinCarry = Carry + 1;
							if (MinCarry < (int)ETC.GRATEVALUE_GRADE.MAX && GValues[MinCarry] >= 1)
							{
								GValues[MinCarry] -= 1;
								GValues[Carry] += 1000;
							}
						}
					}
						
				} else {
					// For slots at -1000 or below, the borrow count comes from integer division;
					// for example, -1500 gives -2, so two are taken from the next slot.
					int iBorrow = (GValues[i] / 1000) - 1;
					if (GValues[Carry] >= -iBorrow)
					{
						GValues[Carry] += iBorrow;
						GValues[i] += 1000 * (-iBorrow);
					}
				}
			}
		}

		ViewCheck();

		return true;
	}
	
	public void ViewCheck()
	{
		// Scans downward for the highest positive slot and shows it with the slot below as three
		// decimals: GValues[2]=3 and GValues[1]=250 give 3.25 at grade 2. When only slot 0
		// remains, the value is slot 0 at grade NONE.
		for (int i = (int)ETC.GRATEVALUE_GRADE.MAX - 1; i >= 0; i--)
		{		
			if (i == 0)
			{
				CurrentGValue.value = GValues[i];
				CurrentGValue.grade = ETC.GRATEVALUE_GRADE.NONE;
				break;
			}
			
			if (GValues[i] > 0)
			{
				CurrentGValue.grade = (ETC.GRATEVALUE_GRADE)i;
				if (CurrentGValue.grade > ETC.GRATEVALUE_GRADE.NONE)
				{
					CurrentGValue.value = GValues[i] + GValues[i - 1] * 0.001f;
				} else {
					CurrentGValue.value = GValues[i];
				}
				break;
			}
		}
	}
	
	public override string ToString()
	{
		return CurrentGValue.ToString();
	}
}
//===================================================
// Name : GreateValue
// Desc : Gold 등의 재화 값
//===================================================
public class GreateValue : object
{
	public ETC.GRATEVALUE_GRADE grade;
	public double value;
	
	public GreateValue()
	{
		Init ();
	}
	public GreateValue(ETC.GRATEVALUE_GRADE grade, double v)
	{
		SetData(grade, v);
	}
	public void SetData(ETC.GRATEVALUE_GRADE grade, double v)
	{
		this.grade = grade;
		value = v;
		MakeData();
	}
	/// <summary>
	/// Normalises value below 1000 by dividing it and raising the grade; the grade never goes past
	/// MAX - 1.
	/// </summary>
	protected void MakeData()
	{
		if (grade >= ETC.GRATEVALUE_GRADE.MAX - 1)
			return;
			
		while (value >= 1000)
		{
			value /= 1000;
			grade = grade + 1;
			if (grade >= ETC.GRATEVALUE_GRADE.MAX - 1)
				break;
		}
	}
	
	public void Init()
	{
		grade = ETC.GRATEVALUE_GRADE.NONE;
		value = 0;
	}
	
	/// <summary>
	/// Grade NONE prints with no decimals; other grades print two decimals below 10 and one
	/// otherwise, followed by the grade's enum name.
	/// </summary>
	public override string ToString()
	{
		if (grade == ETC.GRATEVALUE_GRADE.NONE)
		{
			return string.Format("{0:F0}", value);
		} else {
			if (value < 10)
			{
				return string.Format("{0:F2} {1}", value, grade.ToString());
			}
			return string.Format("{0:F1} {1}", value, grade.ToString());
		}
	}
	
	public static GreateValue operator*(GreateValue g, float multi)
	{
		return g * (double)multi;
	}
	
	/// <summary>
	/// Renormalises after multiplying: 500 at NONE times 4 gives 2000, which becomes 2 at the next
	/// grade. Values at or below 1 step down while the grade is above NONE, and the constructor's
	/// MakeData then raises any result of 1000 back up.
	/// </summary>
	public static GreateValue operator*(GreateValue g, double multi)
	{
		double rValue = g.value * multi;
		ETC.GRATEVALUE_GRADE rGrade = g.grade;
		
		while (rValue >= 1000)
		{
			if (rGrade >= ETC.GRATEVALUE_GRADE.MAX - 1)
				break;
			rValue /= 1000;
			rGrade = rGrade + 1;
		}
		while (rValue <= 1)
		{
			if (rGrade <= ETC.GRATEVALUE_GRADE.NONE)
				break;
			rValue *= 1000;
			rGrade = rGrade - 1;
		}
		
		return new GreateValue(rGrade, rValue);
	}
    
   	/// <summary>
   	/// Compares grade first and compares value only within the same grade, which assumes both sides
   	/// have been normalised by MakeData.
   	/// </summary>
   	public static bool operator<=(GreateValue g1, GreateValue g2)
	{
		if (g2.grade > g1.grade)
		{
			return true;
		}
		if (g2.grade == g1.grade && g2.value >= g1.value)
		{
			return true;
		}
		return false;
	}
    /// <summary>
    /// &gt; and &lt; are defined as the negations of &lt;= and &gt;=.
    /// </summary>
    public static bool operator>(GreateValue g1, GreateValue g2)
	{
		return !(g1 <= g2);
	}
    public static bool operator>=(GreateValue g1, GreateValue g2)
	{
		if (g1.grade > g2.grade)
		{
			return true;
		}
		if (g1.grade == g2.grade && g1.value >= g2.value)
		{
			return true;
		}
		return false;
	}
    public static bool operator<(GreateValue g1, GreateValue g2)
	{
		return !(g1 >= g2);
	}
}

/// <summary>
/// Serializable lets Unity serialise these fields, for example so they can be assigned in the
/// inspector when the class is a component's field.
/// </summary>
[System.Serializable]
public class PlayerCostumeInfo : System.Object {
	public Sprite 	HeadSprite;
	public Sprite 	BodySprite;
	public Sprite 	LeftHand;
	public Sprite 	Cope;
	public RuntimeAnimatorController RightHandAnim;
	public RuntimeAnimatorController RegAnim;
}
