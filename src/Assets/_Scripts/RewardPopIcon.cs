/*
 * Plays a one-shot reward icon that pops up and flies into the bag. Awake finds the bag and the UI
 * canvas by tag and puts the icon first in the canvas's horizontal layout group, hidden. DoReward
 * then chooses the sprite for the reward type and starts AppearAndGo. That coroutine shows,
 * punches, moves and shrinks the icon, then destroys it, about 3.8 seconds in all.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RewardPopIcon : MonoBehaviour
{

    Image theImage;
    GameObject theBag;
    Canvas theCanvas;

    RectTransform theRect;
    HorizontalLayoutGroup theLayout;

    public static RewardPopIcon instance;

    public enum RewardType { STUDY, REPUTATION, SANDWICH, FRUIT, CRISPS, MONEY }
    public Sprite study;
    public Sprite sandwich; // food
    public Sprite crisps; // food
    public Sprite rep;
    public Sprite fruit; // food more
    public Sprite cashSprite;

    void Awake () {
        theRect = GetComponent<RectTransform>();
        theImage = GetComponent<Image>();
        theImage.enabled = false;
        theBag = GameObject.FindGameObjectWithTag("BAG");

        theCanvas = GameObject.FindGameObjectWithTag("UICANVAS").GetComponent<Canvas>();

        theLayout = theCanvas.GetComponentInChildren<HorizontalLayoutGroup>();

        // Passing false keeps the local layout values instead of the world position.
        transform.SetParent(theLayout.transform, false);
        transform.SetAsFirstSibling();
    }


    public void DoReward(RewardPopIcon.RewardType theType) {

        switch (theType) {
            case RewardType.CRISPS:
                theImage.sprite = crisps;
                break;
            case RewardType.FRUIT:
                theImage.sprite = fruit;
                break;
            case RewardType.REPUTATION:
                theImage.sprite = rep;
                break;
            case RewardType.SANDWICH:
                theImage.sprite = sandwich;
                break;
            case RewardType.STUDY:
                theImage.sprite = study;
                break;
            case RewardType.MONEY:
                theImage.sprite = cashSprite;
                break;
        }
        // Resets the position so the pop starts from the icon's layout slot.
        transform.localPosition = Vector3.zero;

        StopAllCoroutines();
        StartCoroutine("AppearAndGo");
    }


    IEnumerator AppearAndGo() {
        yield return new WaitForSeconds(0.2f);

        theImage.enabled = true;

        // The punch size follows the canvas scale, so the effect looks the same at any UI scale.
        iTween.PunchScale(gameObject, theCanvas.transform.localScale / 1.8f, 0.8f);
        iTween.PunchPosition(gameObject, Vector3.up, 1.3f);

        yield return new WaitForSeconds(1.4f);

        // The move lasts 1.43 seconds but the next punch starts after 1.1, so the icon bounces
        // just as it reaches the bag.
        iTween.MoveTo(gameObject, theBag.transform.position, 1.43f);
        yield return new WaitForSeconds(1.1f);
        iTween.PunchScale(gameObject, theCanvas.transform.localScale / 1.8f, 0.4f);

        yield return new WaitForSeconds(0.6f);
        iTween.ScaleTo(gameObject, Vector3.zero, 0.6f);


        yield return new WaitForSeconds(0.5f);
        // The icon object is destroyed, so each instance shows one reward only.
        Destroy(gameObject);

    }

}
