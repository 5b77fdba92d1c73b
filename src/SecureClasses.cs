/*
 * Holds an integer as two parts, sumA and sumB, whose sum is the value, together with a checksum
 * of the parts' hashes and exclusive lower and upper bounds set at construction. CheckIntegrity
 * requires the checksum to match and the sum to lie strictly between the bounds. When the check
 * fails, getters return 0 and SumA and SumB fall back to the old parts saved by PushValues. Plain
 * ints are first wrapped by ConstructTemporarySafeInt into a randomly split instance, then
 * combined through Add or Sub.
 */
using System;
using UnityEngine;

public class SafeInt
	{
	private uint m_nCheckSum=0;
	/// <summary>
	/// Result of the latest CheckIntegrity. It chooses between the new and old parts, and between
	/// the cached value and 0.
	/// </summary>
	private bool m_bIntegrity=false;
	/// <summary>
	/// Cached plain sum, rebuilt by UpdateUnsafeInt after each change.
	/// </summary>
	private UnsafeInts m_unsafeInt = new UnsafeInts(0);
	
	/// <summary>
	/// Copies of the parts taken by PushValues, used only while the integrity check is failing.
	/// </summary>
	private MaskedInt m_oldSumA = new MaskedInt();
	private MaskedInt m_oldSumB = new MaskedInt();
	private MaskedInt m_newSumA = new MaskedInt();
	private MaskedInt m_newSumB = new MaskedInt();
	private MaskedInt m_negInf = new MaskedInt();
	private MaskedInt m_posInf = new MaskedInt();

	protected SafeInt(int nSumA, int nSumB, string strNegInf, string strPosInf)
		{
		m_newSumA.Set(nSumA);
		m_newSumB.Set(nSumB);
		m_negInf.Set(int.Parse(strNegInf));
		m_posInf.Set(int.Parse(strPosInf));
		
		m_nCheckSum = m_newSumA.GetHash() + m_newSumB.GetHash();
		// Runs CheckIntegrity against the new bounds, then copies the parts into the old slots.
		PushValues();
		UpdateUnsafeInt();
		}
	
	protected int SumA()
		{
		MaskedInt value = m_bIntegrity ? m_newSumA : m_oldSumA;
		return value.Get();
		}
		
	protected int SumB()
		{
		MaskedInt value = m_bIntegrity ? m_newSumB : m_oldSumB;
		return value.Get();
		}
	
	protected int NegInfinity()
		{
		return m_negInf.Get();
		}
	
	protected int PosInfinity()
		{
		return m_posInf.Get();
		}

	//fast public getters
	public int GetUnsafeInt()
		{
		// Returns the value cached at the last update without checking again. GetSaferInt checks
		// first.
		if(m_unsafeInt!=null && m_bIntegrity==true)
			{
			return m_unsafeInt.Value;
			}
		else
			{
			return 0;
			}
		}
	
	public int GetSaferInt()
		{
		CheckIntegrity();
		UpdateUnsafeInt();
		if(m_bIntegrity==true)
			{
			return m_unsafeInt.Value;
			}
		else
			{
			return 0;
			}
		}

	//helper methods
	protected static SafeInt ConstructTemporarySafeInt(int nValue)
		{
		//genrate "a" and "b" where a+b=1 (100%)
		int a = (UnityEngine.Random.Range(0,100)<50) ? UnityEngine.Random.Range(-10, -1) : UnityEngine.Random.Range(2, 11);
		// b = 1 - a, so a + b = 1. With value 5, a = 3, b = -2 and delta = 4: sumA = 19, sumB =
		// -14, and their sum is 5.
		int b = a*(-1) + 1;
		
		//genrate random offset "delta" that cancels out in sumA+sumB
		int delta = UnityEngine.Random.Range(0,100)<50 ? UnityEngine.Random.Range(-10, -1) : UnityEngine.Random.Range(1, 10);

		//calculate "sumA" and "sumB" according to "a" and "b"
		int nSumA = nValue * (a) + delta;
		int nSumB = nValue * (b) - delta;

		//generate "negInf" and "posInf" according to inputValue;
		int nNeg = nValue-1;
		// Bounds one below and one above the value, so exactly that value passes the check.
		int nPos = nValue+1;

		return new SafeInt(nSumA,nSumB,nNeg.ToString(),nPos.ToString());
		}
	
	public void SetUnsafeValue(int nValue)
		{
		// Adds the difference to the current value. For example, current 7 and target 10 adds a
		// temporary instance holding 3.
		SafeInt temporary = ConstructTemporarySafeInt(nValue-GetSaferInt());
		Add(temporary);
		}
		
	private void CheckIntegrity()
		{
		uint nCheckSum = m_newSumA.GetHash() + m_newSumB.GetHash();
		bool bCheckSumIsCorrect = (nCheckSum == m_nCheckSum);

		MaskedInt delta = new MaskedInt();
		delta.Inc(m_negInf.Get());
		delta.Dec(m_newSumA.Get());
		delta.Dec(m_newSumB.Get());
		// Holds when sumA + sumB is greater than the lower bound. The check on the next lines
		// requires it to be less than the upper bound.
		bool bValueIsOkForNeg = (delta.Get()<0);
		
		MaskedInt delta2 = new MaskedInt();
		delta2.Inc(m_posInf.Get());
		delta2.Dec(m_newSumA.Get());
		delta2.Dec(m_newSumB.Get());
		bool bValueIsOkForPos = (delta2.Get()>0);
		
		m_bIntegrity = (bCheckSumIsCorrect && bValueIsOkForNeg && bValueIsOkForPos);
		}
		
	private bool IntegrityOK()
		{
		return m_bIntegrity;
		}

	protected void PushValues()
		{
		//push current values into old values
		CheckIntegrity();
			
		m_oldSumA.Set(SumA());
		m_oldSumB.Set(SumB());
		}
		
	protected void UpdateUnsafeInt()
		{
		m_unsafeInt = new UnsafeInts();
		m_unsafeInt.Value += SumA();
		m_unsafeInt.Value += SumB();
		}

	public void Add(SafeInt other)
		{
		PushValues();
		other.CheckIntegrity();
		
		m_newSumA.Set(SumA() + other.SumA());
		m_newSumB.Set(SumB() + other.SumB());
		// The checksum is rebuilt from the new parts. The bounds are not changed by Add or Sub.
		m_nCheckSum = m_newSumA.GetHash() + m_newSumB.GetHash();
		
		CheckIntegrity();
		UpdateUnsafeInt();
		}

	public void Sub(SafeInt other)
		{
		PushValues();
		other.CheckIntegrity();
		
		m_newSumA.Set(SumA() - other.SumA());
		m_newSumB.Set(SumB() - other.SumB());
		m_nCheckSum = m_newSumA.GetHash() + m_newSumB.GetHash();

		CheckIntegrity();
		UpdateUnsafeInt();
		}
	
	//logic operators
	private int GetTotalSumSafe100(SafeInt other)
		{
		CheckIntegrity();
		other.CheckIntegrity();
		// Shifts the difference by 100 and compares against 100. For example, this 3 and other 5
		// give 98, so IsLessThan returns true.
		int nTotalSum = 100 + SumA() + SumB() - other.SumA() - other.SumB();		
		return nTotalSum;
		}
		
	public bool IsLessThan(SafeInt other)
		{
		int nTotalSum = GetTotalSumSafe100(other);
		return nTotalSum < 100;
		}
		
	public bool IsLessOrEqualTo(SafeInt other)
		{
		int nTotalSum = GetTotalSumSafe100(other);
		return nTotalSum <= 100;
		}

	public bool IsEqualTo(SafeInt other)
		{
		int nTotalSum = GetTotalSumSafe100(other);
		return nTotalSum == 100;
		}

	public bool IsGreaterThan(SafeInt other)
		{
		int nTotalSum = GetTotalSumSafe100(other);
		return nTotalSum > 100;
		}
		
	public bool IsGreaterOrEqualTo(SafeInt other)
		{
		int nTotalSum = GetTotalSumSafe100(other);
		return nTotalSum >= 100;
		}
		
	//to 0
	private int GetSumTo100()
		{
		CheckIntegrity();
		// Compares the value alone against zero, shifted by 100 in the same way as the comparisons
		// above.
		int nTotalSum = 100+ SumA() + SumB();		
		return nTotalSum;
		}

	public bool IsPositive()
		{
		return GetSumTo100() >= 100;
		}
		
	public bool IsPositiveNonZero()
		{
		return GetSumTo100() > 100;
		}

	public bool IsZero()
		{
		return GetSumTo100() == 100;
		}
		
	public bool IsNegative()
		{
		return GetSumTo100() < 100;
		}
		
	public bool IsNegativeOrZero()
		{
		return GetSumTo100() <= 100;
		}

	public override string ToString()
		{
		return GetUnsafeInt().ToString();	
		}

	// The obfuscated code names these reads and writes ToInt (read), D (set), E (add), F (subtract).
	public int ToInt() { return GetSaferInt(); }
	/// <summary>
	/// Wraps the amount in a temporary split instance so that it can go through Add.
	/// </summary>
	public void E(int nAdd) { Add(ConstructTemporarySafeInt(nAdd)); }
	public void F(int nSub) { Sub(ConstructTemporarySafeInt(nSub)); }
	}

public class Stars : SafeInt
	{
	public Stars(int nSumA, int nSumB, string strNegInf, string strPosInf)
	: base(nSumA, nSumB, strNegInf, strPosInf)
		{
		}
	}

public class UnsafeInts
	{
	public int Value;
		
	public UnsafeInts()
		{
		Value = 0;
		}
	
	public UnsafeInts(int nValue)
		{
		Value = nValue;
		}
	}
