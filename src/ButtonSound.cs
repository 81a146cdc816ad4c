/*
 * On Start, adds a click listener to the required Button so each click plays the chosen sound type
 * through BasketSoundManager, skipped when no manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour
{

    public SoundType type;

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(PlaySound);
    }

    void PlaySound()
    {
        if (!BasketSoundManager.Instance)
            return;
        BasketSoundManager.Instance.PlaySound(type);
    }

}
