using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lives count next to the equipped ball's icon. On each lives event it sets the count
/// and floats a signed change label up from the ball.
/// </summary>
public class UILivesText : MonoBehaviour
{
	public TextMeshProUGUI text;

	public TextMeshProUGUI addLivesEffectText;

	public Transform ballTrans;

	public Image ball;

	private void Start()
	{
		// Looks up the equipped ball by its saved name and uses its sprite for the icon.
		ball.sprite = SingletonDontDestroy<ItemHolder>.Instance.GetBallItem(BasketUser.GetUserInfo().currentBallItemName).ball;
	}

	private void OnEnable()
	{
		GameEventBroadcaster.OnChangeLivesBroadcast += OnChangeText;
	}

	private void OnDisable()
	{
		GameEventBroadcaster.OnChangeLivesBroadcast -= OnChangeText;
	}

	private void OnChangeText(int number, int amount)
	{
		if (!text)
		{
			return;
		}
		// The number is the new total, and amount is the change shown in the floating label.
		text.text = number + string.Empty;
		ShowAddLivesEffect(amount);
	}

	public void ShowAddLivesEffect(int amount)
	{
		addLivesEffectText.gameObject.SetActive(true);
		// Kills the running fade on the text and the running move on its transform, so a new
		// change restarts from the ball.
		addLivesEffectText.DOKill();
		addLivesEffectText.transform.DOKill();
		// Zero shows as "-0", and 2 shows as "+2".
		addLivesEffectText.text = ((amount <= 0) ? "-" : "+") + Mathf.Abs(amount) + string.Empty;
		addLivesEffectText.transform.position = ballTrans.position;
		// Restores full opacity, because the previous run may have faded the text out.
		addLivesEffectText.color = Color.white;
		// Rises 30 units over one second and hides at the end. The fade takes 0.9 s, so the text
		// is invisible before it is hidden.
		addLivesEffectText.transform.DOMove(addLivesEffectText.transform.position + new Vector3(0f, 30f, 0f), 1f).OnComplete(delegate
		{
			addLivesEffectText.gameObject.SetActive(false);
		});
		addLivesEffectText.DOFade(0f, 0.9f);
	}
}
