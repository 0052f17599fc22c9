public enum AudioSourceType
{
    UI,
    SFX,
    Music
}

public enum DropPowerMode
{
    Default,
    Power
}

public enum Axis
{
    X,
    Y,
    Z
}

public enum OpenType
{
    Position,
    Rotation
}

public enum AutoType
{
    OnScreenLoad
}
