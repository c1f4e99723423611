// The game's own CountryConfig: the server list's rule on where online play is
// allowed (only in, or everywhere but, the listed countries).
using System.Collections.Generic;

public class CountryConfig
{
	public bool allowOnline;

	public List<string> countries = new List<string>();
}
