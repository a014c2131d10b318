using System;
using UnityEngine;

/// <summary>英雄卡: the card that UICardAcquired turns over; OnCardCompleted for the end of its own animation.</summary>
public class HeroCard : MonoBehaviour
{
    /// <summary>
    /// It takes the finished card, so one handler can serve many cards.
    /// </summary>
    public Action<HeroCard> OnCardCompleted;
}
