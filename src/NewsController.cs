/*
 * Fills the news panel. Init keeps only entries that have an image URL, sizes the background, and
 * spawns one ElementUINews per entry. Each of those calls ReloadView again once its image has
 * loaded, and disabling the panel destroys every spawned item.
 */
using System.Collections.Generic;
using ALLATRO.App.News;
using UnityEngine;
using UnityEngine.UI;

public class NewsController : MonoBehaviour
{
    public Button btClose;
    public GameObject gNewItemPrefab;
    public GameObject gNewItemContent;
    public RectTransform rectScrollView;
    public RectTransform rectContentView;
    public RectTransform rectBackground;

    List<News> news;

    void Awake()
    {
    }

    void Start()
    {
        btClose.onClick.AddListener(() => { ClickExit(); });
    }

    void OnDisable()
    {
        ClearAllChild();
    }

    private void ClickExit()
    {
        SceneUIController.instance.CloseCanvasNews();
    }

    public void Init(List<News> newTemps)
    {
        // A null list is treated as empty, so the panel still sizes its background and shows no
        // items.
        if (newTemps == null)
        {
            newTemps = new List<News>();
        }

        news = newTemps.FindAll(a => !string.IsNullOrEmpty(a.ImageUrl));

        // Sizing runs before any item exists; each item's image load triggers it again once the
        // content has grown.
        ReloadView();

        foreach (var n in news)
        {
            GameObject newItem = Instantiate(gNewItemPrefab);
            newItem.transform.SetParent(gNewItemContent.transform, false);
            ElementUINews item = newItem.GetComponent<ElementUINews>();
            item.Init(n);
        }
    }

    public void ReloadView()
    {
        // The background height is the larger of the content and scroll view heights, plus 290;
        // for example, content 800 and scroll 1000 give 1290.
        var heigth = rectContentView.sizeDelta.y;
        var heigthScroll = rectScrollView.sizeDelta.y;
        if (heigth < heigthScroll)
        {
            heigth = heigthScroll;
        }
        rectBackground.sizeDelta = new Vector2(rectBackground.sizeDelta.x, heigth + 290);
    }

    private void ClearAllChild()
    {
        foreach (Transform child in gNewItemContent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Button handlers that open fixed external pages through Application.OpenURL.
    /// </summary>
    public void BT_FaceComunity()
    {
        Application.OpenURL("https://www.facebook.com/groups/example-community/");
    }

    public void BT_FacebookFanpage()
    {
        Application.OpenURL("https://www.facebook.com/example-studio/");
    }
}
