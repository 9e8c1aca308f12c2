using UnityEngine;

namespace GAME
{
    /// <summary>
    /// Damage Effect
    /// </summary>
    public class DamageEffect : MonoBehaviour
    {
        public Animator anim;
        public UILabel damagelabel;

        DamageEventListener endListener;
        
        /// <summary>
        /// 데미지 숫자 세팅
        /// </summary>
        public LargeInt Damage 
        {
            set 
            {
                damagelabel.text = value.ToSympleString();                            
                Show();
            }
        }

        public bool IsCritical
        {
            set 
            {
                if (value)
                {
                    damagelabel.color = Color.red;
                    damagelabel.fontSize = 62;
                }
                else
                {
                    damagelabel.color = Color.white;
                    damagelabel.fontSize = 46;
                }
                    
            }
        }

        /// <summary>
        /// 데미지 숫자 이펙트 종료 리스너 등록
        /// 데미지 숫자 이펙트 오브젝트는 재사용됨. 본 리스너는 데미지 이펙트 오브젝트를 생성한 객체에 전달됨
        /// </summary>
        /// <param name="endEventListener"></param>
        public void SetEndEventListner(DamageEventListener endEventListener)
        {
            endListener = endEventListener;
        }

        void Show()
        {
            gameObject.SetActive(true);
            anim.SetTrigger("Start");            
        }
        
        /// <summary>
        /// 이펙트 종료 이벤트
        /// </summary>
        public void End()
        {
            anim.SetTrigger("Idle");
            gameObject.SetActive(false);

            if(endListener != null)
                endListener(this);
        }
    }
}
