/// <summary>
/// Four reward card kinds, numbered 0 to 3 by order.
/// </summary>
public enum RewardType { DiamondsCard, BoosterCard, CoinsCard, MonsterCard }
