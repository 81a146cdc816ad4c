/*
 * Stage screen whose only action goes back to the home scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;


public class UIStage : MonoBehaviour
{
    public void OnTouchBackToHomeButton()
    {
        SceneUtil.LoadScene("HomeScene");
    }
	
}
