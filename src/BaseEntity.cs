/// <summary>
/// Empty abstract base type that BasePlayer derives from.
/// </summary>
public abstract class BaseEntity
{
}
