/*
 * Holds the sprites and the net material for one hoop skin, which HoopView and UIHoop read, with a
 * default price of 300.
 */
using UnityEngine;

public class HoopItem : MonoBehaviour
{
    public Sprite axle;
    public Sprite basket;
    public Sprite basketFront;
    public Sprite netBack;    
    public Sprite basketNetFront;
    public Material netFront;
    public Sprite adverBackground;
    public int price = 300;

}
