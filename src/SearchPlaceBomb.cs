// The game's own SearchPlaceBomb (missing from the first commit): Enemy declares a field of it that nothing assigns.

public class SearchPlaceBomb
{
}
