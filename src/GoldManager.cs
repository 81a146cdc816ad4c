/*
 * Spawns at most one gold coin at a time by chance and counts the gold picked up.
 * RequestToSpawnGold rolls the chance, places a coin between the hoop and the ball, and wires the
 * coin's contact callback back here. A contact removes the coin from golds and adds
 * numberOfPerGold to both counters. When the ball the coin was spawned for is hidden, every listed
 * coin fades out and the list empties.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vexe.Runtime.Extensions;
using Vexe.Runtime.Types;

public class GoldManager : Singleton<GoldManager>
{
    [Header("configurations")]
    public int percentHaveGold = 40;
    public int numberOfPerGold = 2;

    public GameObject goldPrefab;
    public Transform goldHolder;

    public Bounds spawmBounds;

    public List<GoldController> golds = new List<GoldController>();

    [Header("references")]
    public int currentGolds;
    public int currentGameGolds;


    BallController currentCheckedBall;

    public bool isDrawBound;

    void Start()
  {
        // currentGolds starts from the user's stored total, while currentGameGolds counts only the
        // gold taken in this session.
        currentGolds = BasketUser.GetUserInfo().golds;
        currentGameGolds = 0;
   }

    private void OnEnable()
    {
        GameEventBroadcaster.OnBallHidedBroadcast += OnBallHided;
    }

    private void OnDisable()
    {
        GameEventBroadcaster.OnBallHidedBroadcast -= OnBallHided;
    }

    private void OnDrawGizmos()
    {
        if (!isDrawBound)
            return;
        Gizmos.color = Color.red;

        Gizmos.DrawWireCube(spawmBounds.center, spawmBounds.size);
    }
    private void OnBallHided(BallController ball)
    {
        if(ball == currentCheckedBall)
        {
            golds.ForEach((g) => g.FadeOut());
            golds.Clear();
        }

    }

    public void RequestToSpawnGold(BallController ball)
    {
        if (IsAbleSpawnGold())
        {
            SpawnGold(ball);
        }
    }

    private bool IsAbleSpawnGold()
    {
        // Only have 1 gold at a time
        if (golds.Count > 0) return false;
        // Ramdom test
        var percentHaveGold = this.percentHaveGold;
        if (SingletonDontDestroy<GameManager>.Instance.gameInfo.modeType == GameModeType.TIME)
        {
            percentHaveGold = 10;
        }

        // Random.Range with ints excludes 100, so it picks from the 100 values 0 to 99. With 40,
        // exactly 40 of them pass, which is a 40% chance; time mode uses 10%.
        return UnityEngine.Random.Range(0, 100) < percentHaveGold;
    }

    [Show]
    private void SpawnGold(BallController currentActivedBall)
    {
        // This ball is remembered so that only hiding this ball clears the coin.
        currentCheckedBall = currentActivedBall;

        var goldCon = CreateStar();
        goldCon.transform.position = GetRandomPosition(currentActivedBall);

        goldCon.Init(OnContactWithBall);

        goldCon.Appear();

        golds.Add(goldCon);
    }

    private Vector3 GetRandomPosition(BallController ball)
    {
        var randomHeight = UnityEngine.Random.Range(spawmBounds.min.y, spawmBounds.max.y);


        // The x value lies between the hoop's x and the ball's x. The height comes from
        // spawmBounds, which OnDrawGizmos draws when isDrawBound is set.
        var randomDistance = UnityEngine.Random.Range(HoopController.instance.GetHoopPosition().x, ball.transform.position.x);


        return new Vector3(randomDistance , randomHeight);
    }

    private GoldController CreateStar()
    {
        var star = Instantiate(goldPrefab, goldHolder);
        return star.GetComponent<GoldController>();
    }

    private void OnContactWithBall(GoldController gold)
    {
        gold.Disappear();
        // A coin no longer in the list was already collected, or cleared by a ball being hidden,
        // so it gives no gold again.
        if (!golds.Remove(gold))
        {
            return;
        }

        // Example: 100 stored golds and a numberOfPerGold of 2 give 102, which is passed to
        // UpdateGold together with the added 2.
        currentGolds += numberOfPerGold;
        currentGameGolds += numberOfPerGold;


        SingletonDontDestroy<GameManager>.Instance.UpdateGold(currentGolds, numberOfPerGold);
    }
}
