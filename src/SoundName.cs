public enum SoundName
{
    ButtonClick,
    BonusGet,
    GoldCollcet,
    PlayStar,
    UseTool,
    VOICE_7,
    VOICE_8,
    VOICE_9,
    VOICE_10,
    VOICE_11,
    VOICE_12,
    VOICE_13,
    VOICE_14
}
