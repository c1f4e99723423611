/// <summary>
/// A player of a PVE match: the same record as InfoPVP, read the same way.
/// </summary>
public class InfoPVE : InfoPVP
{
}
