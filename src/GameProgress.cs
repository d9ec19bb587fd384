/*
 * Sets a progress image's fill amount directly, after first killing any running fill tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameProgress : MonoBehaviour
{

    public GameObject progressPanel;
    public Image progress_Img;

    Tweener fillAmountTween;
	/***************************************************************/
	public void ResetProgress(float fillAmount)
    {
        // Killing first stops a running tween from overwriting the new fill value.
        fillAmountTween.Kill(false);
        progress_Img.fillAmount = fillAmount;
    }
	/***************************************************************/

}
