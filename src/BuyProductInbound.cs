/*
 * Reads a purchase reply: a return code byte and a product id byte, then coin and diamond as
 * four-byte values only when the code is zero.
 */
using System.Collections.Generic;
using UnifiedNetwork;

public class BuyProductInbound : Inbound
{
	public List<ItemInChess> listItem;
	public int returnCode;
	public int productId;
	public int coin;
	public int diamond;
	public void Deserialize(ByteBuf buffer)
	{
        returnCode = buffer.GetByte();
        productId = buffer.GetByte();
		if(returnCode == 0)
        {
            coin = buffer.GetInt();
            diamond = buffer.GetInt();
		}
	}
}

public class ItemInChess
{
	public int id;
	public int type;
	public int quantity;
}
