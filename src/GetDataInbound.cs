/*
 * Parses hero, enemy and shop data from one buffer in that fixed order. Each part's reader must
 * consume exactly its own bytes so the next one starts in the right place.
 */
using UnityEngine;
using UnifiedNetwork;

public class GetDataInbound : Inbound {

	public HeroDataInbound heroDataInbound;
	public EnemyDataInbound enemyDataInbound;
	public ShopDataInbound shopDataInbound;

	public void Deserialize (ByteBuf buffer)

	{
        heroDataInbound = new HeroDataInbound ();
		heroDataInbound.Deserialize (buffer);

		enemyDataInbound = new EnemyDataInbound ();
		enemyDataInbound.Deserialize (buffer);

		shopDataInbound = new ShopDataInbound ();
		shopDataInbound.Deserialize (buffer);
	}
}
