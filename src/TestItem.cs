/*
 * Forwards a shop item id to the online scene's UseItemShop and logs it.
 */
using UnityEngine;

public class TestItem : MonoBehaviour {
    public void useItem(int id)
    {
        MainManage.instance.onlineSceneManage.UseItemShop(id);
        Helper.ShowDebug("id",id);
    }
}
