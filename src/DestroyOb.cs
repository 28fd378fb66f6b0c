using UnityEngine;
public class DestroyOb:MonoBehaviour {//オブジェクトから自分自身を消す

	/// <summary>
	/// Removes the object after latetime seconds, regardless of any animation.
	/// </summary>
	public float latetime = 0.55f;	//消すまでの遅延時間
	private float mCur;     //現在の時間
	
	void Start()
	{
		//現在の時間をゼロにする
		mCur = 0.0f;
	}
	
	void Update()
	{
		//時間を足す
		mCur += Time.deltaTime;
		
		//アニメーションの時間が経過した場合
		if (mCur > latetime)
		{
			//自分自身を削除する
			GameObject.Destroy(gameObject);
		}
	}
}
