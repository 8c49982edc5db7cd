/// <summary>
/// Named value sets for skills, quest kinds, stats, markets and AppMetrica launch cases.
/// </summary>
public enum SkillsEnum
{
    OpenMap,
    Building,
    Crafting,
    Hunting
}

public enum QuestsType
{
    ALTAR
}

public enum StatEnum
{
    ATTACK
}

public enum MarketName
{
    google,
    ios,
    amazon
}

public enum EnumAppMetricaType
{
    Always,
    FirstLaunch,
    OnGame
}
