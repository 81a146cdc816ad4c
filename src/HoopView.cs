/*
 * Applies a HoopItem skin to the hoop's renderers and gives access to the score point, the cloth
 * colliders and the basket hinges.
 */
using UnityEngine;

public class HoopView : MonoBehaviour
{
    public Cloth cloth;
    public SpriteRenderer axle;
    public SpriteRenderer basket;
    public SpriteRenderer basketFront;
    public SpriteRenderer basketBackNet;
    public SpriteRenderer basketFrontNet;
    public SkinnedMeshRenderer basketNet;

    public HoopItem item;

    public Transform scoreTrans;

    public void SetCapsuleColliderForCloth(CapsuleCollider col)
    {
        // Replaces the cloth's collider list with this single collider, while
        // HoopController.AddColliderForCloth appends to the list.
        cloth.capsuleColliders = new CapsuleCollider[] {col };
    }

    public void SetSkin(HoopItem item)
    {
        this.item = item;
        axle.sprite = item.axle;
        basket.sprite = item.basket;
        basketFront.sprite = item.basketFront;
        basketBackNet.sprite = item.netBack;
        basketNet.material = item.netFront;
    }

    public Vector3 GetScorePosition()
    {
        return scoreTrans.position;
    }

    public void SetHinge(bool isLeftHoop)
    {
        // Expects at least two HingeJoint2D components on the basket: the first is used for a
        // right hoop and the second for a left one.
        var hingeJoints = basket.gameObject.GetComponents<HingeJoint2D>();
        hingeJoints[0].enabled = !isLeftHoop;
        hingeJoints[1].enabled = isLeftHoop;
    }
}
