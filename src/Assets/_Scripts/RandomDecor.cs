/*
 * Spawns one random street decor sprite per object and turns some of them into clickable scrap.
 * Start hides about a quarter of the objects and picks a sprite index. A low index makes the
 * object trash: a larger trigger collider, registration in the game manager's trash list, and
 * automatic pickup under the scrap-master book effect. The static previousInt and previousSprite
 * are shared by every instance, so neighbours spawned one after another avoid repeats. A click or
 * ScrapMasterPickup sets alreadyPicked and runs DoPickup, which waits for the tramp, adds scrap,
 * animates the object away and deactivates it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class RandomDecor : MonoBehaviour
{

    /// <summary>
    /// Last sprite chosen by any instance, so the next object can skip over it.
    /// </summary>
    public static Sprite previousSprite = null;

    public bool canBeTrash = true;
    public Sprite [] possibleSprites;
    public SpriteRenderer theRenderer;
    private Color theOriginalColour;

    /// <summary>
    /// Last sprite index rolled by any instance; the next roll is redrawn until it differs.
    /// </summary>
    private static int previousInt;
    public bool isTrash = false;
    public bool alreadyPicked = false;
    private static GameObject theBag;
    private static Camera theCam;
    private Vector3 theScreenPosition;
    /// <summary>
    /// Scrap units added by one pickup; raised to 2 by the collector perk and lowered to fit the
    /// inventory.
    /// </summary>
    private int trashAmount = 1;

    public BoxCollider theCollider;



    void Start() {
        theScreenPosition = new Vector3(Screen.width * 0.9f, Screen.height * 0.9f, transform.position.z);


        // Indices below trashChance make the object trash, so with 10 sprites indices 0–3 qualify,
        // or 0–1 during a waste disposal event.
        int trashChance = 4;
        if (Application.loadedLevel != 3) {
            if (GovEvent.instance.GetEventLevel(GovEvent.TYPE.WASTE_DISPOSAL) > 0) {
                trashChance = 2;
            }
        }

        // Range(0,100) < 23 hides 23 of every 100 objects before any sprite or trash state is set.
        if (Random.Range(0, 100) < 23) {
            gameObject.SetActive(false);
            return;
        }

        int randomInt = Random.Range(0, possibleSprites.Length);
        while (randomInt == previousInt) {
            randomInt = Random.Range(0, possibleSprites.Length);
        }

        // Trash gets a trigger collider 1.8 times wider and taller and 100 deep, so it is easier
        // to click; other decor has its collider switched off.
        if (randomInt < trashChance && canBeTrash) {
            theOriginalColour = theRenderer.color;
            theCollider.isTrigger = true;

            theCollider.size = new Vector3(theCollider.size.x * 1.8f, theCollider.size.y * 1.8f, 100f);

            isTrash = true;
        } else {
            if (theCollider) {
                theCollider.enabled = false;
            }
        }
        previousInt = randomInt;
        int myRandomIndex = Random.Range(0, 6);

        // Objects above local y -1.5 may use any sprite. Lower non-trash objects use index 6 and
        // up. Lower trash keeps the 0–5 roll made just above.
        if (transform.localPosition.y > -1.5f) { // top sprites
            myRandomIndex = Random.Range(0, possibleSprites.Length);
        } else if (!isTrash) {
            myRandomIndex = Random.Range(6, possibleSprites.Length);
        }

        theRenderer.sprite = possibleSprites[myRandomIndex];

        // A repeat of the previous sprite moves one index up, wrapping from the last sprite back
        // to index 6.
        if (previousSprite != null && theRenderer.sprite == previousSprite && !isTrash) {
            if (myRandomIndex == possibleSprites.Length - 1) {
                theRenderer.sprite = possibleSprites[6];
            } else {
                myRandomIndex++;
                theRenderer.sprite = possibleSprites[myRandomIndex];
            }
        }
        // Sprites above index 8 are darkened by 0.22 on each channel. The index may have been
        // bumped into that range just above.
        if (!isTrash && possibleSprites.Length > 8 && myRandomIndex > 8) {
            theRenderer.color = new Color(theRenderer.color.r - 0.22f, theRenderer.color.g - 0.22f, theRenderer.color.b - 0.22f, 1);
        }



        previousSprite = theRenderer.sprite;

        // Scene 3 is skipped here and in the mouse handlers, because those depend on game objects
        // the credits scene does not use.
        if (Application.loadedLevel != 3) {
            if (GameManager.theGameManager != null) {
                if (isTrash) {
                    GameManager.theGameManager.allTrash.Add(this);
                }
            }
            if (isTrash && LibraryMenu.instance != null) {
                if (LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.SCRAP_MASTER) {
                    ScrapMasterPickup();
                }
            }
        }
    }

    /// <summary>
    /// Keeps allTrash free of destroyed entries; the credits scene never registered any.
    /// </summary>
    void OnDestroy() {
        if (Application.loadedLevel == 3) {
            return;
        }
        GameManager.theGameManager.allTrash.Remove(this);
    }


    void OnMouseDown() {

        if (EventSystem.current && EventSystem.current.IsPointerOverGameObject()) {
            return;
        }


        // Clicks do nothing unless the object is trash, the tramp can move, and no popup, pause
        // menu or building is open.
        if (!Tramp.theTramp.canMove || Popup.isShowing || GameManager.theGameManager.IsInBuilding() || !isTrash) {
            return;
        }
        if (PauseMenu.isShowing || Popup.isShowing) {
            return;
        }
        if (Application.loadedLevel == 3) { // CREDITS SCENE
            return;
        }
        MusicManager.theMusicManager.Click();

        trashAmount = 1;
        // Range(0,10) > 6 is true for 7, 8 and 9, so the collector perk gives two scrap 30% of the
        // time.
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.COLLECTOR)) { // DOUBLE TRASH
            if (Random.Range(0, 10) > 6) {
                trashAmount = 2;
            }
        }
        // Shrinks the amount until the inventory accepts it. It is then held at a minimum of 1, so
        // a full inventory is caught by the check below.
        while (!InventoryManager.instance.CanAddScrap(trashAmount)) {
            trashAmount--;
        }
        if (trashAmount < 1) {
            trashAmount = 1;
        }


        if (!InventoryManager.instance.CanAddScrap(trashAmount)) {
            Tramp.theTramp.StopMoving();
            Tramp.theTramp.saySomething("I can't carry any more scrap...");
            alreadyPicked = false;
            return;
        }

        // A pickup already in progress ignores further clicks until DoPickup clears the flag.
        if (alreadyPicked) {
            return;
        }
        alreadyPicked = true;

        StopAllCoroutines();

        StartCoroutine("DoPickup");
    }

    /// <summary>
    /// Cancels a pending automatic pickup and clears the flag, so the object can be picked up
    /// again.
    /// </summary>
    public void DeactivateScrapMaster() {
        alreadyPicked = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// Automatic pickup from the scrap-master effect. It reuses the current trashAmount, and
    /// capacity is only checked inside DoPickup.
    /// </summary>
    public void ScrapMasterPickup() {
        if (alreadyPicked || !isActiveAndEnabled) {
            return;
        }
        alreadyPicked = true;
        if (GameManager.theGameManager != null) {
            if (GameManager.theGameManager.HasPerk(GameManager.thePerks.COLLECTOR)) { // DOUBLE TRASH
                if (Random.Range(0, 10) > 6) {
                    trashAmount = 2;
                }
            }
        }

        StopAllCoroutines();
        StartCoroutine("DoPickup");
    }

    /// <summary>
    /// Highlights trash in white while hovered; OnMouseExit puts back the colour saved in Start.
    /// </summary>
    void OnMouseOver() {

        if (EventSystem.current && EventSystem.current.IsPointerOverGameObject()) {
            return;
        }

        if (Application.loadedLevel == 3) { // CREDITS SCENE
            return;
        }
        if (isTrash) {
            theRenderer.color = Color.white;
        }
    }

    void OnMouseExit() {
        if (isTrash) {
            theRenderer.color = theOriginalColour;
        }
    }


    IEnumerator DoPickup() {
        // Holds every pickup until the level has run for one second, including those started from
        // Start.
        while (Time.timeSinceLevelLoad < 1f) {
            yield return null;
        }

        Vector3 originalPosition = transform.position;
        Vector3 originalScale = transform.localScale;

        iTween.PunchScale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);

        // Waits until the tramp exists and stands within 1.5 units horizontally of the object.
        while (Tramp.theTramp == null || (transform.position.x - Tramp.theTramp.transform.position.x >= 1.5f) || (transform.position.x - Tramp.theTramp.transform.position.x <= -1.5f)) {
            yield return null;
        }

        // Capacity can change while waiting, so it is checked again before the lift animation and
        // again before adding the item.
        if (!InventoryManager.instance.CanAddScrap(trashAmount)) {
            alreadyPicked = false;
            yield break;
        }
        iTween.PunchPosition(gameObject, new Vector3(0f, 1.4f, 0f), 6f);


        yield return new WaitForSeconds(0.9f);


        if (InventoryManager.instance.CanAddScrap(trashAmount)) {
            InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH, trashAmount);
            GameManager.theGameManager.scrapCollectCount++;
            Tramp.theTramp.trashCount++;
        }
        iTween.Stop(gameObject);


        // Flies up and to the right: 8 units across and 5.5 up, or 6.9 up for objects below y
        // -2.9.
        Vector3 targetPosition = new Vector3(transform.position.x + 8f, transform.position.y + 5.5f, transform.position.z);
        if (transform.position.y < -2.9f) {
            targetPosition = new Vector3(transform.position.x + 8f, transform.position.y + 6.9f, transform.position.z);
        }

        iTween.MoveTo(gameObject, targetPosition, 4.1f);

        yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(gameObject, Vector3.zero, 1.1f);

        yield return new WaitForSeconds(1f);

        if (Tramp.theTramp.trashCount == 0f) {
            GameManager.theGameManager.ShowNewIcon();
        }


        // The counter rises once per pickup, so every fourth collection adds one scavenging point
        // and resets it.
        if (GameManager.theGameManager.scrapCollectCount > 3) {
            PerkManager.instance.IncreaseScavenging(1);
            GameManager.theGameManager.scrapCollectCount = 0;
        }

        // Position and scale are restored before hiding the object, so it sits at its spot and
        // size if shown again.
        iTween.Stop(gameObject);
        transform.position = originalPosition;
        transform.localScale = originalScale;


        alreadyPicked = false;
        gameObject.SetActive(false);
    }

}
