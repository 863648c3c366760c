/*
 * Small 2D helpers: segment intersection, vector length, normalization that leaves near-zero
 * vectors unchanged, and a Vector2 to Vector3 conversion with z 0.
 */
using UnityEngine;


public class UtilAI
{
    // ex) 직선1: A.xy, B.xy, 직선2: C, D.  

    // 교점이 있으면 return true, point에 교점 (0 제외).
    public static bool LineIntersection2D
    (
        Vector2 A,
        Vector2 B,
        Vector2 C,
        Vector2 D,
        ref Vector2 point
    )
    {
        // Solves A + t(B-A) = C + s(D-C) with cross products. ub and ud are both (B-A)x(D-C),
        // which is 0 for parallel lines. For example, A(0,0), B(2,0), C(1,-1), D(1,1) gives t = s
        // = 0.5 and point (1,0).
        float ua =
            (A.y - C.y) * (D.x - C.x) -
            (A.x - C.x) * (D.y - C.y)
            ;
        float ub = (B.x - A.x) * (D.y - C.y) - (B.y - A.y) * (D.x - C.x);
        float uc = (A.y - C.y) * (B.x - A.x) - (A.x - C.x) * (B.y - A.y);
        float ud = (B.x - A.x) * (D.y - C.y) - (B.y - A.y) * (D.x - C.x);

        // unvalid
        if(ub == 0 || ud == 0)
        {
            return false;
        }

        float t = ua / ub;
        float s = uc / ud;

        // 교점이 없으면 return false 및 밑 연산 skip.
        if(! ((0 < t && t < 1) && (0 < s && s < 1)) )
        {
            return false;
        }
        
        point = A + t * (B - A);
        return true;
    }

    
    
    public static float Length(Vector2 v)
    {
        return Mathf.Sqrt(v.x * v.x + v.y * v.y);
    }

    public static Vector2 Normalize(Vector2 v)
    {
        Vector2 n = new Vector2(v.x, v.y);
        float len = Length(n);

        if(len > Mathf.Epsilon)
        {
            n.x /= len;
            n.y /= len;
        }

        return n;
    }

    public static Vector3 V3(Vector2 v)
    {
        Vector3 v3 = new Vector3(v.x, v.y, 0);
        return v3;
    }
}
