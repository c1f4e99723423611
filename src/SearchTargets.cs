// The game's own SearchTargets: Enemy declares a field of it that nothing assigns.

public class SearchTargets
{
}
