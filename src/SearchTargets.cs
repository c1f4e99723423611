// The game's own SearchTargets (missing from the first commit): Enemy declares a field of it that nothing assigns.

public class SearchTargets
{
}
