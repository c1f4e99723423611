using UnifiedNetwork;

/// <summary>
/// One id byte: a hero, card, chest, mission, achievement or level, by opcode.
/// </summary>
public class UpgradeHeroOutbound : Outbound
{
	public byte idHero;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(idHero);
	}
}
