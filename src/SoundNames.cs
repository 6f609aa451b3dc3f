/// <summary>
/// Sound identifiers numbered 0 to 22 by declaration order; mixed capitalisation such as boxBreak
/// is kept exactly as written.
/// </summary>
public enum SoundNames
{
    BackgroundMusicMap,
	BackgroundMusicInGame,
    ButtonClick,
    PopUpIn,
    PopUpOut,
    DiamondSelectIn,
    DiamondSelectOut,
    DiamondDrop,
    BombExploded,
    LowOnMoves,
    AnimalIsDead,
    ExtraMoves,
    EndLevelWin,
    Break,
    CandyBreak,
    WallBreak,
    BrickBreak,
    BidDiamondPrizeAppear,
    CharacterUnlock,
    MunchingSound,
    Fireworks,
    boxBreak,
    UpgradeSound
}
