/*
 * Static math helpers for smoothing values toward a target, tolerance comparisons, clamping, line
 * tests against planes and spheres, and Bezier points from control points. They keep no state
 * apart from the precomputed m_fInv360 field.
 */
using UnityEngine;

public class MathUtil
{	
	public static float m_fInv360 = 1.0f / 360.0f;

    // 심플 수치 피드백 루틴
    // @input
    // fCurrent		: Now Value
    // fTarget		: Target Value
    // fKd			: Gain
    // fDt			: Delta Time
    // @output
    //				: Feed Back - touch
	public static float 	SimpleFeedbackFloat( float fCurrent, float fTarget, float fKd, float fDt )
	{
		// Each call closes a fraction min(fKd*fDt, 1) of the gap, so it never overshoots. From 0
		// toward 10 with fKd 5 and fDt 0.1 it returns 5, and any fKd*fDt of 1 or more returns the
		// target.
		return fCurrent + ( fTarget - fCurrent ) * Mathf.Min( fKd * fDt, 1.0f );
	}
	public static Vector3 	SimpleFeedback( Vector3 vCurrent, Vector3 vTarget, float fKd, float fDt )
	{
		return vCurrent + ( vTarget - vCurrent ) * Mathf.Min( fKd * fDt, 1.0f );
	}

	// Float 비교
	public static bool		IsFloatValueEqual( float f1, float f2 )
	{
		return IsFloatValueEqual( f1, f2, 0.0001f );
	}
	public static bool		IsFloatValueEqual( float f1, float f2, float fEpsilon )
	{
		if ( f1 < f2 - fEpsilon )
			return false;
		if ( f1 > f2 + fEpsilon )
			return false;
		return true;
	}

	// Vector3 비교
	public static bool		IsVector3ValueEqual( Vector3 vVec1, Vector3 vVec2 )
	{
		return IsVector3ValueEqual( vVec1, vVec2, 0.0001f );
	}
	/// <summary>
	/// Compares each axis on its own, which is a box test and not a distance test. (0,0,0) and
	/// (0.00009,0.00009,0.00009) count as equal although they are about 0.000156 apart.
	/// </summary>
	public static bool		IsVector3ValueEqual( Vector3 vVec1, Vector3 vVec2, float fEpsilon )
	{
		if ( vVec1.x < vVec2.x - fEpsilon )
			return false;
		if ( vVec1.x > vVec2.x + fEpsilon )
			return false;
		if ( vVec1.y < vVec2.y - fEpsilon )
			return false;
		if ( vVec1.y > vVec2.y + fEpsilon )
			return false;
		if ( vVec1.z < vVec2.z - fEpsilon )
			return false;
		if ( vVec1.z > vVec2.z + fEpsilon )
			return false;
		return true;
	}

    // Clamp
    public static float Clamp( float fValue, float fMin, float fMax )
    {
        if( fValue < fMin ) 
            return fMin;
		if( fValue > fMax ) 
			return fMax;
        return fValue;
    }
	
	// 선분 / 평면 과 관련된 함수 모음 루틴
	// http://wiki.unity3d.com/index.php?title=3d_Math_functions
	public static bool IntersectLineWaterPlane( Vector3 vOrg, Vector3 vDir, out Vector3 vOut )
	{
		// The water plane is y = 0. For vOrg (0,5,0) and vDir (1,-1,0) the ratio t/denom is 5 and
		// vOut is (5,0,0). A negative ratio is still accepted, so points behind vOrg count as
		// hits.
		float	t		= - vOrg.y;
		float	denom	= vDir.y;
		vOut			= Vector3.zero;		
		
		if ( denom == 0 )
			return false;
		
		vOut			= vOrg + ( ( t / denom ) * vDir );		
		
		return true;
	}
	
	public static bool IntersectLinePlane( Vector3 vOrg, Vector3 vDir, Plane plane, out Vector3 vOut )
	{
		float	t		= - ( Vector3.Dot( plane.normal, vOrg ) + plane.distance );		
		float	denom	= Vector3.Dot( plane.normal, vDir );		
		vOut			= Vector3.zero;		
		
		if ( denom == 0 )
			return false;
		
		vOut			= vOrg + ( ( t / denom ) * vDir );		
		
		return true;
	}
	
	public static bool IsCollideLineSphere( Vector3 vOrg, Vector3 vDir, Vector3 vCenter, float fRad )
	{	
		float	rr, b, c;
		Vector3	m	= vCenter - vOrg;
			
		c = Vector3.Dot( m, m ) - fRad * fRad;
			
		if ( c <= 0.0f )
			return true;
			
		b = Vector3.Dot( m, vDir );
			
		if ( b < 0.0f )
			return false;
			
		// rr is the discriminant of the ray-sphere equation, which holds for a unit-length vDir.
		// With the origin at zero, vDir (1,0,0), center (5,1,0) and radius 2, c is 22, b is 5 and
		// rr is 3, so it is a hit.
		rr = b * b - c;
		
		if ( rr >= 0.0f )
			return true;

		return false;
	}
	
	// 콘트롤 포인트들을 이용한 베지어 곡선
	public static Vector3 LeBezierCurve( Vector3[] pControl, float t, int nControl )
	{
		Vector3	point	= Vector3.zero;	point.Set( 0f, 0f, 0f );
		float	tempH;
		
		// nControl is the curve's degree, so pControl needs nControl+1 entries. For degree 2 at t
		// 0.5 the weights are 0.25, 0.5 and 0.25.
		for( int nLoop = 0 ; nLoop <= nControl ; nLoop++)
		{
			tempH	=			LeCombination( nControl, nLoop ) *
						Mathf.Pow ( 1 - t, ( nControl - nLoop ) )*
						Mathf.Pow ( t, nLoop );
			
			point	+=
				pControl[nLoop] * tempH;
		}
		
		return point;
	}
	
	// 베지어 곡선에 사용됨
	public static int LeCombination( int nN, int nR )
	{
		// Factorials fit in an int only up to 12!, so results are exact only for nN up to 12.
		return 	LeFactorial( nN ) / ( LeFactorial( nR ) * LeFactorial( nN - nR ) );
	}
	
	public static int LeFactorial( int nF )
	{
		int	nResult = 1;
		
		if ( nF == 0 )
			return nResult;
		
		for( int nLoop = 1; nLoop <= nF ; nLoop++ )
		{
			nResult *= nLoop;
		}
		
		return nResult;
	}
}
