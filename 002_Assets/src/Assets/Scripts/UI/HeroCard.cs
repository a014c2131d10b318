using System;
using UnityEngine;

/// <summary>英雄卡: the card that UICardAcquired turns over; OnCardCompleted when its own animation ends (none here).</summary>
public class HeroCard : MonoBehaviour
{
    public Action<HeroCard> OnCardCompleted;
}
