/*
 * Slides a side menu in and out from one toggle button. The menu's anchored x moves to 0 to open
 * or to 105 to close over 0.2 seconds, and the arrow is mirrored to point the other way.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIMenuLobbyRight : MonoBehaviour {
    public Button btMenu;
    public GameObject gMenu;
    public GameObject gArrow;

    /// <summary>
    /// isMoving stays true for the length of a slide. Open and Close ignore calls while it is set,
    /// so clicks made mid-slide are dropped.
    /// </summary>
    private bool isMoving;
    /// <summary>
    /// isOpen changes only when a slide finishes, and the toggle reads it to pick Open or Close.
    /// </summary>
    private bool isOpen;
    // Use this for initialization
    void Start() {
        isOpen = false;
        btMenu.onClick.AddListener(() => {
            if (isOpen) {
                Close();
            }
            else {
                Open();
            }
        });
    }

    // Update is called once per frame
    void Update() {

    }

    public void Open() {
        if (isMoving) {
            return;
        }
        StartCoroutine(WaitToOpen());
    }

    public void Close() {
        if (isMoving) {
            return;
        }
        StartCoroutine(WaitToClose());
    }

    IEnumerator WaitToOpen() {
        isMoving = true;
        RectTransform rectTransform = gMenu.GetComponent<RectTransform>();
        float timeOfTravel = 0.2f;
        float currentTime = 0;
        Vector3 startPosition = rectTransform.anchoredPosition;
        Vector3 endPosition = new Vector3(0, startPosition.y, startPosition.z);
        while (currentTime <= timeOfTravel) {
            currentTime += Time.deltaTime;
            // Vector3.Lerp clamps the fraction to 1, so the final frame, where currentTime passes
            // 0.2, lands exactly on endPosition. At 60 frames per second the slide takes about 12
            // or 13 frames.
            float normalizedValue = currentTime / timeOfTravel;
            rectTransform.anchoredPosition = Vector3.Lerp(startPosition, endPosition, normalizedValue);
            yield return null;
        }
        // A negative x scale mirrors the arrow while the menu is open.
        gArrow.transform.localScale = new Vector3(-1, 1, 1);
        isMoving = false;
        isOpen = true;
    }

    IEnumerator WaitToClose() {
        isMoving = true;
        RectTransform rectTransform = gMenu.GetComponent<RectTransform>();
        float timeOfTravel = 0.2f;
        float currentTime = 0;
        Vector3 startPosition = rectTransform.anchoredPosition;
        Vector3 endPosition = new Vector3(105, startPosition.y, startPosition.z);
        while (currentTime <= timeOfTravel) {
            currentTime += Time.deltaTime;
            float normalizedValue = currentTime / timeOfTravel;
            rectTransform.anchoredPosition = Vector3.Lerp(startPosition, endPosition, normalizedValue);
            yield return null;
        }
        gArrow.transform.localScale = new Vector3(1, 1, 1);
        isMoving = false;
        isOpen = false;
    }
}
