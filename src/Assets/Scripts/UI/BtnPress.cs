/*
 * Gives a UI button a pressed look and briefly locks other buttons, using the BtnTouchHandle
 * pointer callbacks. On press, each child drops 4 units below its rest height in posY and every
 * button in blockOtherBtns becomes non-interactable. On release or exit the children go back, and
 * the lock is lifted 0.2 s later.
 */
using UnityEngine;
using DG.Tweening;

public class BtnPress : MonoBehaviour {
    
    public GameObject[] child;
    public GameObject[] blockOtherBtns;
    /// <summary>
    /// Rest anchored Y for the child at the same index; it must have at least as many entries as
    /// child.
    /// </summary>
    public float[] posY;
    
    
	// Use this for initialization
	void Start () {
        this.gameObject.GetComponent<BtnTouchHandle>().AddOnTouchDown(() => {
            // A button that is not interactable neither moves nor locks other buttons.
            if (this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable)
            {
                AudioManager.Instance.SoundPlay("Eff_Btn");
                for (int i = 0; i < child.Length; i++) 
                    BtnDownAction(child[i],posY[i]);
                for (int i = 0; i < blockOtherBtns.Length; i++)
                    blockOtherBtns[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
        });
        this.gameObject.GetComponent<BtnTouchHandle>().AddOnTouchUp(() => {
            if (this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable)
            {
                for (int i = 0; i < child.Length; i++)
                    BtnOnAction(child[i], posY[i]);
            }
            // DelayTimeUp is scheduled 0.2 s after every release, even when this button was not
            // interactable.
            Invoke("DelayTimeUp", 0.2f);
        });
        this.gameObject.GetComponent<BtnTouchHandle>().AddOnTouchExit(() => {
            if (this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable)
            {
                for (int i = 0; i < child.Length; i++)
                    BtnOnAction(child[i], posY[i]);
            }
            Invoke("DelayTimeUp", 0.2f);
        });
	}


    public void BtnDownAction(GameObject ob,float posY)
    {
        RectTransform r = ob.transform as RectTransform;
        // A duration of 0 makes the move instant: posY 20 places the child at 16.
        r.DOAnchorPosY(posY-4f, 0.0f, false);
    }
    public void BtnOnAction(GameObject ob, float posY)
    {
        RectTransform r = ob.transform as RectTransform;
        r.DOAnchorPosY(posY, 0.0f, false);
    }
    public void DelayTimeUp()//松开按钮后延迟解锁开关
    {
        // The other buttons are unlocked only if this button is still interactable at that moment.
        if (this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable)
        {
            for (int i = 0; i < blockOtherBtns.Length; i++)
                blockOtherBtns[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}
