/*
 * Shows one news entry in the news list. Init stores the entry and starts a coroutine that
 * downloads its image. A click closes the news canvas and may open a shop screen, depending on the
 * entry's action code.
 */
using System.Collections;
using ALLATRO.App.News;
using UnityEngine;
using UnityEngine.UI;

public class ElementUINews : MonoBehaviour
{
    public enum TypeNews
    {
        NONE = 0,
        NEW_HERO = 1,
        EVENT_DIAMOND = 4,
        EVENT_CHANGE = 2,
        EVENT_SALE = 3,
    }

    public Button btItem;
    public Image img;

    News data;

    // Use this for initialization
    void Start ()
    {
        btItem.onClick.AddListener(() => { ItemClick(); });
    }

    public void Init(News data)
    {
        this.data = data;
        StartCoroutine(WaitLoadImage(data.ImageUrl));
    }

    public void ItemClick()
    {
        SceneUIController.instance.CloseCanvasNews();
        // Only NEW_HERO and EVENT_DIAMOND open a screen; any other code just leaves the news
        // canvas closed.
        switch ((TypeNews)data.ActionCode)
        {
            case TypeNews.NEW_HERO:
                SceneUIController.instance.OpenShopBox();
                break;
            case TypeNews.EVENT_CHANGE:
                break;
            case TypeNews.EVENT_SALE:
                break;
            case TypeNews.EVENT_DIAMOND:
                SceneUIController.instance.OpenShopDiamond();
                break;
        }
    }

    IEnumerator WaitLoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // The sprite covers the whole downloaded texture with a bottom-left pivot. After a short
        // wait, the controller recalculates the background height for the larger content.
        img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        img.SetNativeSize();

        yield return new WaitForSeconds(0.1f);
        SceneUIController.instance.newsController.ReloadView();
    }
}
