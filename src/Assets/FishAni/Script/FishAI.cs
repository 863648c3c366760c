/*
 * Steers one fish around a 2D box each frame by adding up weighted steering forces: a random
 * wander impulse now and then, a push away from the box walls found with three feeler lines, and a
 * flee force against the world's flee target. Update recomputes every force from zero and adds
 * them to a base thrust along the current heading. It then integrates velocity under a speed cap,
 * moves the transform and turns it toward a smoothed heading. The four wall segments and the
 * feeler rotations are static and are built once by whichever fish runs Start first, from the
 * FishWorld box, which must be assigned before Start runs. A fish that leaves the box wraps to the
 * opposite side.
 */
using UnityEngine;
using System.Collections.Generic;


public class FishAI : MonoBehaviour
{
	/// <summary>
	/// Shared by every fish and filled once in Start from the world box, so all instances test
	/// against the same four walls.
	/// </summary>
	static List<Wall> s_walls;//壁情報

	public FishWorld m_fishworld;

	private Transform m_tm;
	private Vector2 m_pos;		//魚の位置
	private Vector2 m_head;		//魚の向き
	private Vector2 m_velocity;	//魚の移動速度

	public float m_speed_max = 5.0f;	//最高速度

	/// <summary>
	/// Update feeds it the velocity each frame, and its Get result, not the raw velocity, drives
	/// the model rotation.
	/// </summary>
	private SmoothVector2 m_smooth_heading;

	//-----------------------------------------------
	// ゲッター
	//-----------------------------------------------
	public Vector2 Pos{
		get{
			return m_pos;
		}
	}

	//-----------------------------------------------
	// ワンダーの設定
	//-----------------------------------------------
	private float m_wander_distance;	//ワンダーの距離.
	/// <summary>
	/// Counts up toward zero. Wander acts only once the count reaches zero, and then resets it to a
	/// random negative delay.
	/// </summary>
	private float m_wnader_time;
	private Vector2 m_steer_wander;

	public bool m_wander_enable = true;		
	public float m_wander_width = 1.0f;	//ワンダーの幅.

	/// <summary>
	/// Relative weights applied in Update: wall avoidance (1000) far outweighs wander (200), which
	/// outweighs flee (1).
	/// </summary>
	private static float s_weight_wander = 200f;

	//-----------------------------------------------
	// 壁回避の設定
	//-----------------------------------------------
	static Quaternion s_rotate_left,s_rotate_right;
	
	/// <summary>
	/// Feeler tips: [0] straight ahead at full length, [1] and [2] turned 30 degrees left and right
	/// at half length.
	/// </summary>
	Vector2[] m_sensor_feeler = new Vector2[3];				//壁ヒット検出用の線.
	
	private static float s_length_feeler = 5.0f;		//触覚.
	private Vector2 m_steer_wall_avoid;		//壁に近づいたときの遠ざかろうとする力.
	
	public bool m_wall_avoid_enable = true;		//壁回避自動操作のON/OFF.
	private static float s_weight_wall_avoid = 1000f;		//壁回避の力.

	//-----------------------------------------------
	// 逃げるの力の設定
	//-----------------------------------------------
	private Vector2 m_steer_flee;	//逃げる力.
	
	private static float s_weight_flee = 1.0f;		//逃げる力.
	
	public bool m_flee_enable = true;			//逃げる力のON/OFF


	/// <summary>
	/// Guards the one-time static setup, so only the first fish to run Start builds the walls and
	/// rotations.
	/// </summary>
	private static bool s_first = true;

	private static Vector2 s_left = new Vector2(-1, 0);
	private static Vector2 s_right = new Vector2(1, 0);

	//===============================================================================
	///<summary>
	///初期化
	///</summary>
	//===============================================================================
	void Start ()
	{
		m_tm = transform;
		// The model faces -x at rest, to match the FromToRotation from Vector3.left in Update;
		// Update then replaces this with the velocity direction.
		m_head = Vector3.left;
		m_smooth_heading = new SmoothVector2();

		//ワンダーの設定.
		m_wnader_time = 0;
		m_wander_distance = 4f;

		if( s_first ){
			s_first = false;

			//壁情報収集.
			s_walls = new System.Collections.Generic.List<Wall>();//壁実態.
			BoxCollider col = m_fishworld.m_box;
			
			Vector3 p1,p2;
			// Edges are added as top (right to left), bottom (left to right), left (top to bottom)
			// and right (bottom to top), each offset by the box centre.
			p1 = new Vector3( col.extents.x, col.extents.y);
			p2 = new Vector3( -col.extents.x, col.extents.y);
			s_walls.Add( new Wall( (Vector2)(p1 + col.center), (Vector2)(p2 + col.center)));

			p1 = new Vector3( -col.extents.x, -col.extents.y );
			p2 = new Vector3(  col.extents.x, -col.extents.y );
			s_walls.Add( new Wall( (Vector2)(p1 + col.center), (Vector2)(p2+ col.center) ));

			p1 = new Vector3( -col.extents.x, col.extents.y );
			p2 = new Vector3( -col.extents.x, -col.extents.y );
			s_walls.Add( new Wall( (Vector2)(p1 + col.center), (Vector2)(p2+ col.center) ));

			p1 = new Vector3(  col.extents.x, -col.extents.y );
			p2 = new Vector3( col.extents.x, col.extents.y );
			s_walls.Add( new Wall( (Vector2)(p1 + col.center), (Vector2)(p2+ col.center) ));

			// Rotations of plus and minus 30 degrees about z, used to angle the side feelers off
			// the heading.
			s_rotate_left = Quaternion.Euler(0,0, 30);
			s_rotate_right = Quaternion.Euler(0,0,-30);
		}


	}	

	//===============================================================================
	///<summary>
	///更新
	///</summary>
	//===============================================================================
	void Update(){					

		m_pos = m_tm.position;

		// The heading comes from last frame's velocity, so every force below is computed from the
		// direction the fish was already moving.
		m_head = UtilAI.Normalize( m_velocity );

		// Every force is zeroed each frame, so a disabled behaviour, or one that returns early,
		// adds nothing this frame.
		m_steer_wander = m_steer_wall_avoid = m_steer_flee = Vector3.zero;

		//魚の移動力の計算.
		if( m_wander_enable ){
			Wander();
		}		

		if( m_wall_avoid_enable ){
			WallAvoid();
		}


		if( m_flee_enable ){
			Flee();
		}

		//移動力を加算.
		Vector2 force = (m_head * m_speed_max);

		// 操舵力と現在時刻を掛けて、今の魚の移動速度に加算.
		force += m_steer_wander * s_weight_wander;
		force += m_steer_wall_avoid * s_weight_wall_avoid;
		force += m_steer_flee * s_weight_flee;

		m_velocity += force * Time.deltaTime;

		//移動速度が最大移動速度を超えた場合は、位置補正をする.
		float d = Vector3.Distance( Vector3.zero, m_velocity );
		// Example: with m_speed_max at 5, a velocity of length 6 is rescaled to length 5 in the
		// same direction; shorter velocities are left alone.
		if( d > m_speed_max ){
			m_velocity = Vector3.Normalize(m_velocity) * m_speed_max;
		}

		//移動
		m_tm.position += UtilAI.V3( m_velocity * Time.deltaTime );

		//向きの更新.
		m_smooth_heading.Add( m_velocity );

		m_tm.rotation = Quaternion.FromToRotation(Vector3.left, m_smooth_heading.Get());

		// After a wrap the frame ends here, so the m_pos refresh and the debug lines are skipped.
		if( UpdateCollider() ){
			return;
		}

		m_pos = m_tm.position;

		//Draw
		Debug.DrawLine( m_pos, m_pos+m_steer_wander );
		foreach( Wall w in s_walls ){			
			w.DebugDraw();
		}//end foreach

		Debug.DrawLine( m_pos, m_pos + m_steer_flee );

	}//--------------------------------------------
	
	//==================================================================
	///<summary>
	///コライダーの更新
	///</summary>
	//==================================================================
	bool UpdateCollider()
	{
		BoxCollider col = m_fishworld.m_box;

		bool bReturn = false;

		// Bounds are plus and minus extents around the world origin. Example: with extents.x 10
		// and x at 10.2, x becomes 10.2 - 20 = -9.8, so the fish reappears at the opposite edge.
		float min_x = -col.extents.x;
		float max_x = col.extents.x;
		float min_y = -col.extents.y;
		float max_y = col.extents.y;

		Vector3 pos = m_tm.position;
		if( pos.x > max_x ) { pos.x -= max_x*2;		bReturn = true; }
		if( pos.x < min_x ) { pos.x -= min_x*2;		bReturn = true; }
		if( pos.y > max_y ) { pos.y -= max_y*2;		bReturn = true; }
		if( pos.y < min_y ) { pos.y -= min_y*2;		bReturn = true; }
		m_tm.position = pos;
		return bReturn;
		
	}//----------------------------------------------
	
	//===============================================================================
	///<summary>
	///ワンダー
	///</summary>
	//===============================================================================
	void Wander(){

		m_wnader_time += Time.deltaTime;
		
		if( m_wnader_time < 0 )
			return;

		// The next impulse comes after 0.1 to 0.5 seconds; on the frames in between, the wander
		// force stays zero.
		m_wnader_time = Random.Range( -0.5f, -0.1f );

		//ランダムな力を選択し.
		Vector2 v = new Vector3(Random.Range( -1.0f, 1.0f ), Random.Range( -1.0f, 1.0f ) ) ;
		v = Vector3.Normalize(v);

		v *= m_wander_width;

		// The wander target sits 4 units to the right or left, by the sign of the heading's x,
		// plus a random offset of length m_wander_width. The steer is the heading plus that target
		// scaled by the frame time.
		Vector2 p = ( m_head.x > 0) ? s_right : s_left;	//魚の向きに応じて、ワールド位置を取得.

		//ワールド位置から、保存しておいた地方の距離を利用して、中心点を計算.
		Vector2 c = p*m_wander_distance + v;
		
		//ワンダーを更新.
		m_steer_wander = m_head + c * Time.deltaTime;

	}//-------------------------------------------------------

	//===============================================================================
	///<summary>
	///壁回避
	///</summary>
	//===============================================================================
	void WallAvoid(){
	
		Vector2 dir_left = s_rotate_left * m_head;
		Vector2 dir_right = s_rotate_right * m_head;

		//触角をセット.
		m_sensor_feeler[0] = m_pos + m_head * s_length_feeler;
		// Side feelers are half as long as the forward one: 2.5 against 5.
		m_sensor_feeler[1] = m_pos + (dir_left * (s_length_feeler/2));
		m_sensor_feeler[2] = m_pos + (dir_right * (s_length_feeler/2));

		//触角と壁と接触判定を取る.

		Vector2 point = Vector2.zero;
		Wall wall = null;
		Vector2 CollisionPoint = Vector2.zero;
		Vector2 op_feeler = Vector2.zero;

		//魚から一番近い壁にぶつかる触角を保存しておく変数.
		float d_min = 99999;

		//魚から一番近い壁に衝突する触角を探す.
		for( int f = 0 ; f < m_sensor_feeler.Length ; ++f ){

			Vector2 feeler = m_sensor_feeler[f];

			//壁の数だけチェック.
			foreach( Wall w in s_walls ){
				// Each feeler is tested as a segment from the fish to its tip against every wall,
				// and the hit nearest the fish wins across all feelers.
				if( UtilAI.LineIntersection2D( m_pos, feeler, w.A, w.B, ref point ) ){
					float d = Vector3.Distance( m_pos, point );
					if( d < d_min ){
						d_min = d;
						wall = w;
						CollisionPoint = point;
						op_feeler = feeler;
					}
				}
			}		
		}
		
		// ぶつかったとき.
		if( wall != null ){

			//壁の法線と、今の触覚エンドポイントと、触角とかべの接触地点のそれぞれの距離を保存しておく。
			Vector2 over = op_feeler - CollisionPoint;
			// Depth is how far the feeler tip reaches past the hit point. Example: forward tip 5
			// ahead and a wall hit at 3.5 give a depth of 1.5, so the steer is the wall normal
			// times 1.5, later weighted by 1000.
			float d = Vector3.Distance(Vector3.zero, over);
			m_steer_wall_avoid = wall.N * d;

		}else{

			//壁にぶつかってないときは、どっちに回避したらいいのか分からないので、ゼロベクトルにしておく。
			m_steer_wall_avoid = Vector3.zero;
		}
		
	}//-----------------------------------


	//===============================================================================
	///<summary>
	///逃げるの力の計算
	///</summary>
	//===============================================================================
	void Flee(){
		// There is no flee force until FishWorld has spawned its flee fish.
		if( null == m_fishworld.FleeTarget )
			return;

		FishAI target = m_fishworld.FleeTarget;

		//ターゲットの位置.
		Vector2 target_pos = UtilAI.Normalize(m_pos-target.m_pos) * m_speed_max;

		//逃げる力.
		float d = UtilAI.Length( target_pos );
		// The desired velocity points away from the target, and d is its length. The steer is the
		// difference from the current velocity divided by a quarter of d; for example, a speed of
		// 5 divides by 1.25.
		m_steer_flee = (target_pos - m_velocity)/(d/4f);

	}//---------------------------------------------
}
