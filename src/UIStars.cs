/*
 * Shows a star rating as one image whose sprite is picked from stars by count, either at once or
 * step by step with DOTween scale pops. stars[i] is the sprite for i+1 stars, so a count must not
 * be larger than the array.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIStars : MonoBehaviour {

    public Sprite[] stars;
    public Image starSprite;
    public float animationDuration = 0.5f;

    public void SetUp( int starNum )
    {
        // Zero or negative counts hide the image instead of indexing stars.
        if (starNum <= 0)
        {
            starSprite.gameObject.SetActive( false);
            return;
        }
        else
        {
            starSprite.gameObject.SetActive(true);
            try
            {
                // For example, 3 stars uses stars[2]. A count past the array throws, and the
                // exception is logged and then rethrown.
                starSprite.sprite = stars[starNum - 1];
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }

    public void SetStarWithAnimate( int starNum)
    {
        StartCoroutine(C_IncreaseStar(starNum) );
    }

    IEnumerator C_IncreaseStar( int starNum)
    {
        if (starNum <= 0)
        {
            starSprite.gameObject.SetActive(false);
            yield break;
        }
        else
        {
            starSprite.gameObject.SetActive(true);

            int currentStar = 0;
            while (currentStar < starNum)
            {
                starSprite.sprite = stars[currentStar];
                // Each step grows a little more, for example scale 1.0, 1.2 and 1.4 for 3 stars.
                // Steps are 0.75 s apart, and the image settles back to scale 1 at the end.
                starSprite.transform.DOScale(Vector3.one * (1 + 0.2f * currentStar), animationDuration).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.75f);
                currentStar++;
            }

            //End animation
            starSprite.transform.DOScale(Vector3.one, animationDuration).SetEase(Ease.InBack);
        }
    }

    
}
