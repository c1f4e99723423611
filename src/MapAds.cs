/*
 * Reads an id as one byte, then a reward, in order from one buffer.
 */
using UnityEngine;
using UnifiedNetwork;

public class MapAds
{
    public int id;
    public RewardServer reward;

    public MapAds()
    {

    }

    public MapAds(ByteBuf buffer)
    {
        this.id = buffer.GetByte();
        this.reward = new RewardServer(buffer);
    }
}
