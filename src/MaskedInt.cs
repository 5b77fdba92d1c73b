/*
 * Keeps an int split between two fields under a random per-instance bit mask; Set scatters the
 * value with fresh noise, Get reassembles it, and Inc and Dec go through both.
 */
using UnityEngine;
public class MaskedInt
{
	/// Vars
	protected uint m_nMask;
	protected uint m_nInt1;
	protected uint m_nInt2;


	
	/// Constructors
	public MaskedInt() {
		Constructor(0);
	}
	public MaskedInt( int nInt ) { 
		Constructor( nInt );
	}
	
	
	
	/// Funcs
	protected static uint ms_nPseudoRandom = 12345678u;
	protected void Constructor( int nInt ) {
		m_nMask = GetPseudoRandomUInt();
		Set( nInt );
	}
	protected uint GetPseudoRandomUInt() {
		// Shared by all instances; the product wraps modulo 2^32.
		ms_nPseudoRandom *= 13;
		return ms_nPseudoRandom;
	}
	
	public uint GetHash() {
		return m_nInt1 + m_nInt2 + m_nMask;
	}
	public int Get()
	{
		// The masked parts share no bits, so the sum equals a bitwise OR.
		uint nRet = (m_nMask&m_nInt1) + ((~m_nMask)&m_nInt2);
		return (int)nRet;
	}
	public void Set( int nInt )
	{
		uint n = (uint)nInt;
		uint t = GetPseudoRandomUInt();
		m_nInt1 = (m_nMask&n) + ((~m_nMask)&t);
		m_nInt2 = (m_nMask&t) + ((~m_nMask)&n);
	}
	public void Inc( int nAdd )
	{
		Set( Get() + nAdd );
	}
	public void Dec( int nSub )
	{
		Set( Get() - nSub );
	}	
}
