/*
 * Holds the two background sprites and the sky colour for one world.
 */
using UnityEngine;


public class WorldItem : MonoBehaviour {

    public Sprite mainBackground;
    public Sprite subBackground;
    public Color skyColor;
}
