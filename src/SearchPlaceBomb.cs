// The game's own SearchPlaceBomb: Enemy declares a field of it that nothing assigns.

public class SearchPlaceBomb
{
}
