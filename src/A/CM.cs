/*
 * Maps a QM input to a ZP output by walking a list of segments in the order they were added with
 * C(left, right, rate). The evaluator starts from the max value given to the constructor and keeps
 * the previous segment's Right as the value to interpolate from. It blends toward the first
 * segment whose Left passes the ZP.F test against the input.
 */
using A;
using System.Collections.Generic;
using UnityEngine;
namespace A
{
	public sealed class CM
	{
		protected ZP m_maxValue = default;
		
		/// <summary>
		/// Segments are never sorted, so the order of the C(left, right, rate) calls sets the
		/// evaluation order.
		/// </summary>
		protected List<Segment> m_segments = new List<Segment>();
		
		public CM( ZP maxValue )
		{
			m_maxValue = maxValue; 
		}
		
		public void C(ZP left, ZP right, ZP rate)
		{
			Segment segment = new Segment( left, right, rate );
			m_segments.Add( segment );
		}
		
		/// <summary>
		/// With no segments this returns m_maxValue. If no segment matches, it returns the last
		/// segment's Right.
		/// </summary>
		public ZP C( QM percent )
		{
			ZP result = m_maxValue; 
			// The span and offset below are measured from this starting edge until a segment is
			// passed.
			ZP previousLeft = ZP.D( -1.0f );
			ZP current = percent.C;
			foreach ( Segment segment in m_segments )
			{
				if ( ZP.F( segment.Left, current ) )
				{
					ZP span = ZP.F( segment.Left, previousLeft ); 
					ZP offset = ZP.F( current, previousLeft ); 
					ZP t = ZP.D( offset, span ); 
					ZP rate = segment.Rate;
					// Rate is compared with one to choose between two easing forms. Both raise t
					// to a power derived from rate and feed it to EQ.Lerp.
					if (ZP.F( rate, ZP.D( 1.0f ) ))
					{
						t = ZP.F( ZP.D( 1.0f ), t ); 
						t = ZP.F( ZP.D( 1.0f ), EQ.Pow( t, ZP.E( ZP.D( 1.0f ), rate ) ) ); 
						result = EQ.Lerp( result, segment.Right, t ); 
					}
					else
					{
						t = EQ.Pow( t, ZP.F( ZP.D( 1.0f ), rate ) ); 
						result = EQ.Lerp( result, segment.Right, t ); 
					}
					// Only the first matching segment is blended; later ones are ignored.
					break;
				}
				else
				{
					// A passed segment becomes the lower edge and start value for the next
					// segment.
					previousLeft = segment.Left; 
					result = segment.Right; 
				}
			}
			return result;
		}

		protected sealed class Segment
		{
			public ZP Left = default;
			
			public ZP Right = default;
			
			public ZP Rate = default;
			
			public Segment(ZP left, ZP right, ZP rate)
			{
				this.Left = left;
				this.Right = right;
				this.Rate = rate;
			}
		}
	}
}
