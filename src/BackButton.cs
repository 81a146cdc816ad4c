/*
 * Registers its object with BackButtonManager while enabled, so the Escape key can trigger the
 * target's Button click, and the most recently added one is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{
    public GameObject target;

    void Awake()
    {
        // Falls back to its own object when no target is assigned in the Inspector.
        if (target == null) target = gameObject;
    }

    public void OnClickBack()
    {
        var button = target.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
        }
    }

    void OnEnable()
    {
        // Skipped when no manager exists yet; a button enabled before the manager's Awake is never
        // added until it is re-enabled.
        if (!BackButtonManager.Instance)
            return;
        BackButtonManager.Instance.AddButton(this);
    }

    void OnDisable()
    {
        if (!BackButtonManager.Instance)
            return;
        BackButtonManager.Instance.RemoveButton(this);
    }
}
