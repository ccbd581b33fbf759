/*
 * Gives a button a pressed look through the ADDownLoadGameTouchHandle on the same object. Touch
 * down plays a click sound and snaps each child 4 units below its rest height, and touch up or
 * exit snaps it back, using tweens of zero duration.
 */
using UnityEngine;
using DG.Tweening;


public class DownLoadBtnPress : MonoBehaviour
{
    public GameObject[] child;
    /// <summary>
    /// Rest anchored Y for each child, matched by index; it needs at least as many entries as
    /// child.
    /// </summary>
    public float[] posY;

    private void Start()
    {
        transform.GetComponent<ADDownLoadGameTouchHandle>().AddOnTouchDown(() =>
        {
            AudioManager.Instance.SoundPlay("Eff_Btn");
            for (int i = 0; i < child.Length; i++)
            {
                BtnDownAction(child[i], posY[i]);
            }

        });

        transform.GetComponent<ADDownLoadGameTouchHandle>().AddOnTouchUp(() =>
        {
            for (int i = 0; i < child.Length; i++)
            {
                BtnOnAction(child[i], posY[i]);
            }
        });

        transform.GetComponent<ADDownLoadGameTouchHandle>().AddOnTouchExit(() =>
        {
            for (int i = 0; i < child.Length; i++)
            {
                BtnOnAction(child[i], posY[i]);
            }
        });          
    }

    public void BtnDownAction(GameObject ob,float posY)
    {
        RectTransform tr = ob.transform as RectTransform;
        tr.DOAnchorPosY(posY - 4, 0);
    }

    public void BtnOnAction(GameObject ob, float posY)
    {
        RectTransform tr = ob.transform as RectTransform;
        tr.DOAnchorPosY(posY, 0);
    }
}
