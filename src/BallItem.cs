/*
 * Holds one ball skin's sprite, effect color, notice text and price, which defaults to 200.
 */
using UnityEngine;

public class BallItem : MonoBehaviour {
	public Sprite ball;
	public Color fireColor;
	public string notiString;
	public int price = 200;
}
