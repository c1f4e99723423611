/// <summary>
/// Holds an explosion index and an effect type number.
/// </summary>
public class InfoFx
{
    public int indexExplosive;
    public int typeFX;
}
