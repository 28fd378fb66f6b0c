/*
 * Removes its object once the clip playing on Animator layer 0 at Start has run, plus latetime; a
 * 1-second clip goes after about 1.15 seconds. The length is read once, so later state changes are
 * ignored.
 */
using UnityEngine;

    public class DestroyAnimation : MonoBehaviour
    {
        private float mLength;  //アニメーションの長さ
        private float mCur;     //現在の時間

        public float latetime = 0.15f;  //消すまでの遅延時間

        void Start()
        {

            Animator animator = GetComponent<Animator>();
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

            //アニメーションの長さ＋遅延時間をアニメーションの時間とする
            mLength = stateInfo.length + latetime;

            //現在の時間をゼロにする
            mCur = 0.0f;
        }

        void Update()
        {
            //時間を足す
            mCur += Time.deltaTime;

            //アニメーションの時間が経過した場合
            if (mCur > mLength)
            {
                //自分自身を削除する
                GameObject.Destroy(gameObject);
            }
        }
    }
