/*
 * Offers AnimationDoOver, a public method with an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityUIAnimation : MonoBehaviour
{
    #region
    public void AnimationDoOver()
    {
    }
   

    #endregion

}
