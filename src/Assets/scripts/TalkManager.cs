/*
 * Runs conversations between the player and the other street characters: a camera zoom and
 * slide-in panel, a menu of up to four questions, each character's reply, and the effect of a
 * positive reply. InitiateTalk sets the shared state (zoom type, character, conversation type),
 * builds the question buttons with SetupQuestions and starts a zoom-in coroutine, or a scripted
 * unlock speech when a new option becomes available. The button handlers TalkChoice1–4 decide
 * whether the reply is positive and pass it through GiveReponse to DoReponse, which shows the
 * text, waits, applies the effect and rebuilds the buttons. Payphone calls enter through
 * CallNumber and DoCall, which ring and then either open a phone conversation or end the call.
 * StopTalking undoes the zoom with DoZoomOut and gives control back to the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TalkManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this component only after that has run.
    /// </summary>
    public static TalkManager instance;
    /// <summary>
    /// Set to true when a zoom-in or unlock speech begins and back to false only when DoZoomOut
    /// finishes, so it stays true for the whole zoom-out animation.
    /// </summary>
    public static bool isShowing = false;

    public CanvasGroup talkCanvasGroup;
    public Camera uiCam;
    /// <summary>
    /// Local positions the bridge or camp zoom object eases toward during a zoom-in; PrepareZoomIn
    /// forces their z to 0 before use.
    /// </summary>
    public Vector3 bridgeZoomedPosition;
    public Vector3 campZoomedPosition;
    /// <summary>
    /// Where the bottom border slides to while talking; PrepareZoomIn overwrites this field's z
    /// with 0 each time it runs.
    /// </summary>
    public Vector3 bottomBorderPosition;
    public RectTransform thePanel;
    /// <summary>
    /// Scale the zoom object is tweened to during zoom-in; DoZoomOut tweens it back to Vector3.one.
    /// </summary>
    public Vector3 zoomAmount;
    public GameObject bridgeZoomObject;
    public GameObject campZoomObject;
    public GameObject bottomBorder;
    public Text titleText;
    /// <summary>
    /// Captured once in Awake, so DoZoomOut can return the border to its scene position however
    /// many talks have run.
    /// </summary>
    private Vector3 origBottomBorderPos;

    public GameObject responseButton1Object;
    public GameObject responseButton2Object;
    public GameObject responseButton3Object;
    /// <summary>
    /// Button 4 has no text field here; SetupQuestions only shows or hides it.
    /// </summary>
    public GameObject responseButton4Object;
    public Text responseButton1Text;
    public Text responseButton2Text;
    public Text responseButton3Text;

    public CONVERSATION_TYPES currentConversationType;
    /// <summary>
    /// Blocks a second reply from starting while DoReponse is still showing or applying one;
    /// cleared at the end of DoReponse, in StopTalking and when DoZoomOut ends.
    /// </summary>
    private bool responseInProgress;
    /// <summary>
    /// Which zoom target the talk uses; NO_ZOOM means the zoom object's position and scale are left
    /// alone on the way in.
    /// </summary>
    private TalkZoomTypes currentType = TalkZoomTypes.NO_ZOOM;
    public TRAMP_TYPES currentTrampType = TRAMP_TYPES.BILL;

    private void Awake()
    {
        // Read before any talk can move the border, so the saved value is the resting position.
        origBottomBorderPos = bottomBorder.transform.localPosition;
        instance = this;
    }

    /// <summary>
    /// Starts a conversation. Stopping the iTweens and every coroutine first lets a new talk
    /// interrupt a zoom-in, zoom-out or reply that is still running. At most one unlock check runs,
    /// chosen by the character, and only in a park conversation. When it passes, the flag is set
    /// before SetupQuestions so the new special-action button appears, and the method returns
    /// without DoZoom because DoUnlockZoom does its own zoom-in.
    /// </summary>
    public void InitiateTalk(TalkZoomTypes theType, TRAMP_TYPES theTrampType, CONVERSATION_TYPES conType)
    {
        currentConversationType = conType;
        currentType = theType;
        iTween.Stop(bridgeZoomObject);
        iTween.Stop(campZoomObject);
        StopAllCoroutines();
        currentTrampType = theTrampType;

        // Park conversations never lock the player's movement, and StopTalking uses the same test
        // to unlock it, so the two stay paired.
        if (conType != CONVERSATION_TYPES.PARK)
            Tramp.theTramp.canMove = false;

        GameManager game = GameManager.theGameManager;
        StoryManager story = StoryManager.instance;

        switch (theTrampType)
        {
            case TRAMP_TYPES.MAGGIE:
                // Maggie's pooling option unlocks once: she must have been met, and both her and
                // Joe's relationship status must be at least 2 as an int.
                if (!game.syndicateAllowed && story.metMaggie && currentConversationType == CONVERSATION_TYPES.PARK
                    && (int)story.GetRelationshipStatus(TRAMP_TYPES.MAGGIE) >= 2 && (int)story.GetRelationshipStatus(TRAMP_TYPES.JOE) >= 2)
                {
                    game.syndicateAllowed = true;
                    SetupQuestions();
                    StartCoroutine("DoSyndicateUnlockZoom");
                    return;
                }
                break;
            case TRAMP_TYPES.BILL:
                // Bill's teaching unlocks once, after he is met, his status is at least 2 and the
                // help count is strictly above the threshold. For example, with a threshold of 5,
                // six helps pass and five do not.
                if (!game.billTeachingAllowed && story.metBill && currentConversationType == CONVERSATION_TYPES.PARK
                    && (int)story.GetRelationshipStatus(TRAMP_TYPES.BILL) >= 2 && game.timesHelpedOtherHomeless > GameManager.HelpingHomelessThreshold)
                {
                    game.billTeachingAllowed = true;
                    SetupQuestions();
                    StartCoroutine("DoTeachingUnlockZoom");
                    return;
                }
                break;
            case TRAMP_TYPES.JOE:
                // Joe's support unlocks only while his own addiction flag is off.
                if (!game.joeSupportAllowed && story.metJoe && currentConversationType == CONVERSATION_TYPES.PARK
                    && (int)story.GetRelationshipStatus(TRAMP_TYPES.JOE) >= 2 && !story.joeAddicted)
                {
                    game.joeSupportAllowed = true;
                    SetupQuestions();
                    StartCoroutine("DoJoeSupportUnlockZoom");
                    return;
                }
                break;
        }

        StartCoroutine("DoZoom");
        SetupQuestions();
    }

    /// <summary>
    /// Ends a conversation from any state by stopping the tweens and coroutines, as InitiateTalk
    /// does, then restores movement, character state and the camera.
    /// </summary>
    public void StopTalking()
    {
        iTween.Stop(bridgeZoomObject);
        iTween.Stop(campZoomObject);
        StopAllCoroutines();
        responseInProgress = false;

        // Fades Bill's bridge speech text only if it is still on screen, so a talk closed before
        // he spoke leaves it alone.
        if (currentType == TalkZoomTypes.BRIDGE && BridgeMenu.instance.billBuildingText.isActiveAndEnabled)
            BridgeMenu.instance.billBuildingText.FadeOut();

        if (currentConversationType != CONVERSATION_TYPES.PARK)
            Tramp.theTramp.canMove = true;

        // Only street conversations put a character into a talking state, so only they ask the
        // three named characters to go back to their previous state; the dealer is left as is.
        if (currentConversationType == CONVERSATION_TYPES.REGULAR)
        {
            switch (currentTrampType)
            {
                case TRAMP_TYPES.JOE:
                case TRAMP_TYPES.MAGGIE:
                case TRAMP_TYPES.BILL:
                    HomelessManager.instance.GetCharacter(currentTrampType).ReturnToPreviousState();
                    break;
            }
        }

        // Started after StopAllCoroutines, so the zoom-out is not cancelled by the stop above it.
        StartCoroutine("DoZoomOut");
    }

    /// <summary>
    /// Button 1 always gets a positive reply: park and street talks ask for a tip talk, and phone
    /// talks ask where the character is.
    /// </summary>
    public void TalkChoice1()
    {
        switch (currentConversationType)
        {
            case CONVERSATION_TYPES.REGULAR:
            case CONVERSATION_TYPES.PARK:
                GiveReponse(QUESTION_TYPES.NORMAL_TIP_TALK, true);
                break;
            case CONVERSATION_TYPES.PHONE:
                GiveReponse(QUESTION_TYPES.WHERE_ARE_YOU, true);
                break;
        }
    }

    public void TalkChoice2()
    {
        // True when the player has any addiction and has gone at least one day without that
        // substance. For example, a drinking addiction with two days sober counts even if smoking
        // goes on.
        bool isTryingToQuit =
            (Tramp.theTramp.daysWithoutSmoking > 0 && MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT))
            || (Tramp.theTramp.daysWithoutDrinking > 0 && MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT))
            || (GameManager.theGameManager.daysWithoutDrugs > 0 && MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT));

        StoryManager story = StoryManager.instance;

        switch (currentTrampType)
        {
            case TRAMP_TYPES.BILL:
                // Bill accepts a teaching request only in the park, with status at least 2, a help
                // count at or above the threshold, and a perk total below 38. Any one of these
                // failing gives his negative reply.
                GiveReponse(QUESTION_TYPES.SPECIAL_ACTION,
                    (int)story.billRelationshipStatus >= 2
                    && currentConversationType == CONVERSATION_TYPES.PARK
                    && GameManager.theGameManager.timesHelpedOtherHomeless >= GameManager.HelpingHomelessThreshold
                    && PerkManager.instance.GetPerkTotal() < 38);
                break;
            case TRAMP_TYPES.JOE:
                // Joe's support needs status at least 2 and an attempt to quit; unlike the others,
                // it doesn't depend on where the talk happens.
                GiveReponse(QUESTION_TYPES.SPECIAL_ACTION, (int)story.joeRelationshipStatus >= 2 && isTryingToQuit);
                break;
            // The dealer has no case here, so button 2 does nothing for him.
            case TRAMP_TYPES.MAGGIE:
                GiveReponse(QUESTION_TYPES.SPECIAL_ACTION,
                    (int)story.maggieRelationshipStatus >= 2 && currentConversationType == CONVERSATION_TYPES.PARK);
                break;
        }
    }

    public void TalkChoice3()
    {
        // Sharing numbers depends only on a relationship status of at least 2, whatever kind of
        // conversation this is.
        GiveReponse(QUESTION_TYPES.SHARE_NUMBERS, (int)StoryManager.instance.GetRelationshipStatus(currentTrampType) >= 2);
    }

    public void TalkChoice4()
    {
        // Going to the park is accepted only in a street talk with no zoom, before hour 20.
        // SetupQuestions shows this button under nearly the same conditions, so a negative reply
        // mostly comes from the clock passing 20 while the menu is open.
        GiveReponse(QUESTION_TYPES.GO_TO_PARK,
            currentType == TalkZoomTypes.NO_ZOOM && currentConversationType == CONVERSATION_TYPES.REGULAR && TimeManager.hours < 20f);
    }

    /// <summary>
    /// Entry point for every button. Clicks are ignored while a reply is running, so replies never
    /// overlap.
    /// </summary>
    private void GiveReponse(QUESTION_TYPES theQuestionType, bool isPositiveResponse)
    {
        if (!responseInProgress)
            StartCoroutine(DoReponse(theQuestionType, isPositiveResponse));
    }

    /// <summary>
    /// Shows one reply and applies its effect. The character's Get*Response picks the text and may
    /// change state on its own, for example starting a tip talk or marking the character's state as
    /// forced for the day. Negative replies and tip talks end right after the text is shown.
    /// Positive ones wait 2.45 s so the text can be read before the effect, then rebuild the
    /// buttons.
    /// </summary>
    private IEnumerator DoReponse(QUESTION_TYPES theQuestionType, bool isPositiveResponse)
    {
        responseInProgress = true;

        // Stays empty if the character type matches no case, so no text is shown and the question
        // type stays at its default.
        Response theReponse = new Response();
        switch (currentTrampType)
        {
            case TRAMP_TYPES.BILL:
                theReponse = GetBillResponse(theQuestionType, isPositiveResponse);
                break;
            case TRAMP_TYPES.MAGGIE:
                theReponse = GetMaggieResponse(theQuestionType, isPositiveResponse);
                break;
            case TRAMP_TYPES.JOE:
                theReponse = GetJoeResponse(theQuestionType, isPositiveResponse);
                break;
            case TRAMP_TYPES.STRANGER:
                theReponse = GetDealerResponse(theQuestionType, isPositiveResponse);
                break;
        }

        Transform trampTransform = Tramp.theTramp.transform;
        Transform characterTransform = HomelessManager.instance.GetCharacter(currentTrampType).transform;
        // The x comes from the player, the y from the character being talked to, and z is pulled
        // 12 units toward the camera so the bubble draws in front.
        Vector3 bubblePosition = new Vector3(trampTransform.position.x, characterTransform.position.y, trampTransform.position.z - 12f);
        bool hasText = !string.IsNullOrEmpty(theReponse.reponseText);

        if (currentConversationType == CONVERSATION_TYPES.PHONE)
        {
            // Phone replies sit up and to the right of the player, the same offset DoCall uses for
            // the first phone line.
            bubblePosition = new Vector3(bubblePosition.x + 3.2f, bubblePosition.y + 2.35f, bubblePosition.z);
            if (hasText)
                MessageBubbleManager.instance.SayPhoneResponse(theReponse.reponseText, bubblePosition, false, null);
        }
        else if (currentConversationType == CONVERSATION_TYPES.REGULAR)
        {
            // Street replies are placed relative to the character and pushed further out as the
            // bubble's maximum scale grows. With a scale of 1, the bubble is 3.0 units right of
            // the character and 2.35 above the base y.
            bubblePosition = new Vector3(
                characterTransform.position.x + 1.45f + GameManager.speechBubbleMaxScale * 1.55f,
                bubblePosition.y + 1.35f + GameManager.speechBubbleMaxScale,
                bubblePosition.z);
            if (hasText)
                MessageBubbleManager.instance.SayLeftPointedResponse(theReponse.reponseText, bubblePosition, false, null);
        }
        else if (currentConversationType == CONVERSATION_TYPES.PARK && hasText)
        {
            // In the park the reply goes to the building speech text for the bridge (Bill) or the
            // camp (Maggie, Joe); the dealer has none, so nothing is shown for him.
            if (currentTrampType == TRAMP_TYPES.BILL)
                BridgeMenu.instance.billBuildingText.SaySomething(theReponse.reponseText);
            if (currentTrampType == TRAMP_TYPES.MAGGIE)
                CampMenu.instance.maggieBuildingText.SaySomething(theReponse.reponseText);
            if (currentTrampType == TRAMP_TYPES.JOE)
                CampMenu.instance.joeBuildingText.SaySomething(theReponse.reponseText);
        }

        // An empty reply still reaches this check, so a failed request ends here with nothing
        // said.
        if (!isPositiveResponse || theReponse.theQuestionType == QUESTION_TYPES.NORMAL_TIP_TALK)
        {
            responseInProgress = false;
            yield break;
        }

        yield return new WaitForSeconds(2.45f);

        switch (theReponse.theQuestionType)
        {
            case QUESTION_TYPES.WHERE_ARE_YOU:
                // Directions are only given when the character is out on the street; a character
                // in the park needs none.
                if (HomelessManager.instance.GetCharacterCallAvailability(currentTrampType) == CALL_RESPONSES.ANSWERED_FROM_STREET)
                    GPSManager.instance.GetDistanceToTramp(currentTrampType);
                break;

            case QUESTION_TYPES.GO_TO_PARK:
                StartText.instance.BusFade();
                // Going to the park costs 25 minutes. For example, 18:45 becomes 19:10: the
                // minutes go to 70, wrap to 10, and the hour goes up by one.
                TimeManager.minutes += 25f;
                if (TimeManager.minutes >= 60f)
                {
                    TimeManager.minutes -= 60f;
                    TimeManager.hours++;
                }
                // Gives the bus fade time to cover the screen before the player is moved.
                yield return new WaitForSeconds(1.05f);

                var parkBuildings = GameManager.theGameManager.parkBuildings;
                // Picks one of the park buildings at random; only x changes, so the player keeps
                // their height and depth. This needs at least one park building, since
                // Random.Range with a count of 0 returns index 0.
                Vector3 parkPosition = parkBuildings[Random.Range(0, parkBuildings.Count)].position;
                Vector3 trampPosition = Tramp.theTramp.transform.position;
                Tramp.theTramp.transform.position = new Vector3(parkPosition.x, trampPosition.y, trampPosition.z);
                // The character is sent off the street, then StopTalking ends the talk and zooms
                // out.
                HomelessManager.instance.GetCharacter(currentTrampType).SetState(HOMELESS_STATES.NOT_IN_STREET, true);
                StopTalking();
                break;

            case QUESTION_TYPES.SHARE_NUMBERS:
                if (isPositiveResponse)
                {
                    switch (currentTrampType)
                    {
                        case TRAMP_TYPES.BILL:
                            // Each case sets the flag that SetupQuestions checks, so the
                            // share-numbers button disappears once the number is known.
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_BILLS_NUMBER, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                            GameManager.theGameManager.hasBillsNumber = true;
                            break;
                        case TRAMP_TYPES.STRANGER:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_DEALERS_NUMBER, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                            GameManager.theGameManager.hasDealersNumber = true;
                            break;
                        case TRAMP_TYPES.JOE:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_JOES_NUMBER, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                            GameManager.theGameManager.hasJoesNumber = true;
                            break;
                        case TRAMP_TYPES.MAGGIE:
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.GOT_MAGGIES_NUMBER, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                            GameManager.theGameManager.hasMaggiesNumber = true;
                            break;
                    }
                }
                break;

            case QUESTION_TYPES.SPECIAL_ACTION:
                if (!isPositiveResponse)
                    break;

                switch (currentTrampType)
                {
                    case TRAMP_TYPES.MAGGIE:
                        // Maggie's pooling is handed to the syndicate fade, and the conversation
                        // stays open.
                        SyndicateManager.instance.DoFade();
                        break;
                    case TRAMP_TYPES.BILL:
                        yield return new WaitForSeconds(0.86f);
                        // Resetting the help count means Bill's teaching check fails again until
                        // the player has helped others up to the threshold once more.
                        GameManager.theGameManager.timesHelpedOtherHomeless = 0;
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.BILL_TEACHING, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                        StopTalking();
                        break;
                    case TRAMP_TYPES.JOE:
                        yield return new WaitForSeconds(0.46f);
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.JOE_SUPPORT, string.Empty, null, PERK_TYPES.BEGGING, 0f);
                        StopTalking();
                        break;
                }
                break;
        }

        // Rebuilds the buttons so choices changed by the effect, such as a newly learned number,
        // show at once.
        SetupQuestions();
        responseInProgress = false;
    }

    /// <summary>
    /// Builds the question menu from the current character and conversation type. Buttons 1 to 3
    /// show only when their text is not empty, so clearing the texts first makes sure a stale
    /// question never stays visible.
    /// </summary>
    private void SetupQuestions()
    {
        switch (currentTrampType)
        {
            case TRAMP_TYPES.BILL:
                titleText.text = "BILL";
                break;
            case TRAMP_TYPES.MAGGIE:
                titleText.text = "MAGGIE";
                break;
            case TRAMP_TYPES.JOE:
                titleText.text = "JOE";
                break;
            case TRAMP_TYPES.STRANGER:
                titleText.text = "DEALER";
                break;
        }

        responseButton1Text.text = string.Empty;
        responseButton2Text.text = string.Empty;
        responseButton3Text.text = string.Empty;

        // Any other conversation type leaves buttons 1 and 2 empty and hidden.
        switch (currentConversationType)
        {
            case CONVERSATION_TYPES.PHONE:
                responseButton1Text.text = "Hey, where are you?";
                SetupSpecialActionQuestion();
                break;
            case CONVERSATION_TYPES.REGULAR:
            case CONVERSATION_TYPES.PARK:
                responseButton1Text.text = "Have you got time to talk?";
                SetupSpecialActionQuestion();
                break;
        }

        GameManager game = GameManager.theGameManager;
        StoryManager story = StoryManager.instance;
        bool canShareNumbers = false;
        switch (currentTrampType)
        {
            case TRAMP_TYPES.BILL:
                // The three named characters offer a number swap once their status is above 0 and
                // their number isn't known yet; the dealer offers it until his number is known.
                canShareNumbers = !game.hasBillsNumber && (int)story.billRelationshipStatus > 0;
                break;
            case TRAMP_TYPES.MAGGIE:
                canShareNumbers = !game.hasMaggiesNumber && (int)story.maggieRelationshipStatus > 0;
                break;
            case TRAMP_TYPES.JOE:
                canShareNumbers = !game.hasJoesNumber && (int)story.joeRelationshipStatus > 0;
                break;
            case TRAMP_TYPES.STRANGER:
                canShareNumbers = !game.hasDealersNumber;
                break;
        }

        // Button 4 (go to the park) shows only in an unzoomed street talk before hour 20, never
        // for the dealer, and only at status 2 or more.
        if (currentType == TalkZoomTypes.NO_ZOOM && currentConversationType != CONVERSATION_TYPES.PHONE
            && currentTrampType != TRAMP_TYPES.STRANGER && TimeManager.hours < 20f)
        {
            responseButton4Object.SetActive((int)story.GetRelationshipStatus(currentTrampType) >= 2);
        }
        else
        {
            responseButton4Object.SetActive(false);
        }

        responseButton3Text.text = canShareNumbers ? "You wanna share phone numbers?" : string.Empty;

        responseButton1Object.SetActive(responseButton1Text.text != string.Empty);
        responseButton2Object.SetActive(responseButton2Text.text != string.Empty);
        responseButton3Object.SetActive(responseButton3Text.text != string.Empty);
    }

    /// <summary>
    /// Fills button 2 only when the matching unlock flag from InitiateTalk is set, so the question
    /// stays hidden until its unlock speech has been seen.
    /// </summary>
    private void SetupSpecialActionQuestion()
    {
        GameManager game = GameManager.theGameManager;
        switch (currentTrampType)
        {
            case TRAMP_TYPES.BILL:
                if (game.billTeachingAllowed)
                    responseButton2Text.text = "Can you teach me?";
                break;
            case TRAMP_TYPES.JOE:
                if (game.joeSupportAllowed)
                    responseButton2Text.text = "I could really use some support...";
                break;
            case TRAMP_TYPES.MAGGIE:
                if (game.syndicateAllowed)
                    responseButton2Text.text = "You ready to pool our earnings for the day?";
                break;
        }
    }

    /// <summary>
    /// The payphone's flag stops repeated calls while one is ringing; DoCall clears it at its end.
    /// </summary>
    public void CallNumber(PHONE_NUMBERS thePhoneNumber)
    {
        if (!PayphoneMenu.instance.callInProgress)
        {
            PayphoneMenu.instance.callInProgress = true;
            StartCoroutine(DoCall(thePhoneNumber));
        }
    }

    /// <summary>
    /// Plays a call. It maps the dialled number to a character and asks whether they answer. It
    /// rings twice, stopping part way through the second ring, then either shows the answer or a
    /// line from the player. If the number matches no case, the call is treated as the dealer not
    /// answering.
    /// </summary>
    private IEnumerator DoCall(PHONE_NUMBERS thePhoneNumber)
    {
        TRAMP_TYPES theTrampType = TRAMP_TYPES.STRANGER;
        CALL_RESPONSES theCallResponse = CALL_RESPONSES.NOT_AVAILABLE;

        switch (thePhoneNumber)
        {
            case PHONE_NUMBERS.BILL:
                theTrampType = TRAMP_TYPES.BILL;
                theCallResponse = HomelessManager.instance.GetCharacterCallAvailability(theTrampType);
                break;
            case PHONE_NUMBERS.MAGGIE:
                theTrampType = TRAMP_TYPES.MAGGIE;
                theCallResponse = HomelessManager.instance.GetCharacterCallAvailability(theTrampType);
                break;
            case PHONE_NUMBERS.JOE:
                theTrampType = TRAMP_TYPES.JOE;
                theCallResponse = HomelessManager.instance.GetCharacterCallAvailability(theTrampType);
                break;
            case PHONE_NUMBERS.DEALER:
                theTrampType = TRAMP_TYPES.STRANGER;
                theCallResponse = HomelessManager.instance.GetCharacterCallAvailability(theTrampType);
                break;
        }

        MusicManager music = MusicManager.theMusicManager;

        switch (theCallResponse)
        {
            case CALL_RESPONSES.ANSWERED_FROM_STREET:
            case CALL_RESPONSES.ANSWERED_FROM_PARK:
            case CALL_RESPONSES.ANSWERED_BUT_BUSY:
            // These four answers all show the character's phone line. For a 2 s ring clip the
            // reply comes after 2 + 0.24 + 0.2 = 2.44 s.
            case CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE:
            {
                music.PhoneRing();
                yield return new WaitForSeconds(music.phoneRingClip.length);
                music.PhoneRing();
                yield return new WaitForSeconds(music.phoneRingClip.length * 0.12f);
                music.StopSfx(music.phoneRingClip);
                yield return new WaitForSeconds(0.2f);

                string theCallResponseString = HomelessManager.instance.GetCharacterPhoneResponse(theTrampType);
                Vector3 trampPosition = Tramp.theTramp.transform.position;
                bool isAlreadyClose = theCallResponse == CALL_RESPONSES.PLAYER_IS_ALREADY_CLOSE;

                // When the player is already close, the line is centred over the player instead of
                // coming from the phone.
                if (!isAlreadyClose)
                {
                    Vector3 bubblePosition = new Vector3(trampPosition.x + 3.2f, trampPosition.y + 2.35f, trampPosition.z - 12f);
                    MessageBubbleManager.instance.SayPhoneResponse(theCallResponseString, bubblePosition, false, null);
                }
                else
                {
                    Vector3 bubblePosition = new Vector3(trampPosition.x, trampPosition.y + 2.35f, trampPosition.z - 12f);
                    MessageBubbleManager.instance.SaySomething(theCallResponseString, bubblePosition, false, false, false, null);
                }

                yield return new WaitForSeconds(2.2f);

                // An answered call becomes a phone conversation with no zoom; when the player is
                // already close, StopTalking is used to tidy up instead.
                if (!isAlreadyClose)
                    InitiateTalk(TalkZoomTypes.NO_ZOOM, theTrampType, CONVERSATION_TYPES.PHONE);
                else
                    StopTalking();
                break;
            }

            case CALL_RESPONSES.HUNG_UP:
                music.PhoneRing();
                yield return new WaitForSeconds(music.phoneRingClip.length);
                music.PhoneRing();
                // A hang-up cuts the second ring after a tenth of the clip; for a 2 s clip the
                // message comes after 2.4 s.
                yield return new WaitForSeconds(music.phoneRingClip.length * 0.1f);
                music.StopSfx(music.phoneRingClip);
                yield return new WaitForSeconds(0.2f);
                Tramp.theTramp.saySomething("They hung up...");
                break;

            case CALL_RESPONSES.NOT_AVAILABLE:
                music.PhoneRing();
                yield return new WaitForSeconds(music.phoneRingClip.length);
                music.PhoneRing();
                // No answer lets the second ring run to 70% of the clip, 3.6 s in total for a 2 s
                // clip, so it rings longer than a hang-up.
                yield return new WaitForSeconds(music.phoneRingClip.length * 0.7f);
                music.StopSfx(music.phoneRingClip);
                yield return new WaitForSeconds(0.2f);
                Tramp.theTramp.saySomething("No answer...");
                break;
        }

        PayphoneMenu.instance.callInProgress = false;
    }

    /// <summary>
    /// Returns Bill's reply text for a question and may change his state. A tip talk yields empty
    /// text because the character's own Talk call does the speaking. Every reply keeps the question
    /// type so DoReponse knows which effect to apply.
    /// </summary>
    public Response GetBillResponse(QUESTION_TYPES theQuestionType, bool isPositive)
    {
        string responseText = string.Empty;
        switch (theQuestionType)
        {
            case QUESTION_TYPES.NORMAL_TIP_TALK:
                HomelessManager.instance.GetCharacter(currentTrampType).Talk(true);
                break;
            case QUESTION_TYPES.SHARE_NUMBERS:
                responseText = isPositive ? "Sure, lemme get my phone out..." : "Ah... I don't really know ya well enough.";
                break;
            case QUESTION_TYPES.WHERE_ARE_YOU:
                if (HomelessManager.instance.GetCharacterCallAvailability(TRAMP_TYPES.BILL) == CALL_RESPONSES.ANSWERED_FROM_PARK)
                    responseText = "I'm down by the bridge in the park right now.";
                else
                    responseText = "You wanna meet? Follow these directions...";
                // Answering a where-are-you call marks Bill's state as forced for today, whichever
                // answer was given.
                HomelessManager.instance.GetCharacter(currentTrampType).stateForcedToday = true;
                break;
            case QUESTION_TYPES.GO_TO_PARK:
                responseText = isPositive ? "Yeah, can do; let's go." : "It's a bit late now, need to find shelter.";
                break;
            case QUESTION_TYPES.SPECIAL_ACTION:
                // Checked in order: a positive park request first, then the perk total, then
                // place. For example, a refused street request with a perk total of 40 gets the
                // already-taught line, not the meet-in-the-park one.
                if (isPositive && currentConversationType == CONVERSATION_TYPES.PARK)
                    responseText = "Well, since ya seem to be a good 'un... sure.";
                else if (PerkManager.instance.GetPerkTotal() >= 38)
                    responseText = "You seem to be doing well enough, I've taught you all I know....";
                else if (currentConversationType == CONVERSATION_TYPES.PARK)
                    responseText = "Nah, I already taught you recently...";
                else
                    responseText = "Not here, let's meet in the park.";
                break;
        }
        return new Response { reponseText = responseText, theQuestionType = theQuestionType };
    }

    public Response GetMaggieResponse(QUESTION_TYPES theQuestionType, bool isPositive)
    {
        string responseText = string.Empty;
        switch (theQuestionType)
        {
            case QUESTION_TYPES.NORMAL_TIP_TALK:
                HomelessManager.instance.GetCharacter(currentTrampType).Talk(false);
                break;
            case QUESTION_TYPES.SHARE_NUMBERS:
                responseText = isPositive ? "Oh, yeah, we can do that..." : "Er... I barely know you.";
                break;
            case QUESTION_TYPES.WHERE_ARE_YOU:
                if (HomelessManager.instance.GetCharacterCallAvailability(TRAMP_TYPES.MAGGIE) == CALL_RESPONSES.ANSWERED_FROM_PARK)
                    responseText = "I'm hanging at the camp in the park.";
                else
                    responseText = "I'm just panhandlin' at the mo; you can find me here.";
                // As with Bill, answering a location call marks Maggie's state as forced for
                // today.
                HomelessManager.instance.GetCharacter(currentTrampType).stateForcedToday = true;
                break;
            case QUESTION_TYPES.GO_TO_PARK:
                responseText = isPositive ? "Yeah, I think I'm done for the day anyway." : "Nah, too late now, I'm just gonna sleep for the night soon.";
                break;
            case QUESTION_TYPES.SPECIAL_ACTION:
                // A refusal in the park asks the player to wait; anywhere else it asks to meet in
                // the park, since pooling needs the park and status at least 2.
                if (isPositive)
                    responseText = "Sure, let's see how we did today...";
                else if (currentConversationType == CONVERSATION_TYPES.PARK)
                    responseText = "Hmm, maybe check back later,\n\nwhen we've had more time to earn?";
                else
                    responseText = "Let's do that in the park, I'd rather be home before taking cash out...";
                break;
        }
        return new Response { reponseText = responseText, theQuestionType = theQuestionType };
    }

    public Response GetJoeResponse(QUESTION_TYPES theQuestionType, bool isPositive)
    {
        string responseText = string.Empty;
        switch (theQuestionType)
        {
            case QUESTION_TYPES.NORMAL_TIP_TALK:
                HomelessManager.instance.GetCharacter(currentTrampType).Talk(false);
                break;
            case QUESTION_TYPES.SHARE_NUMBERS:
                responseText = isPositive ? "Yeah, it'll be good to stay in touch..." : "Nah, I don't hand my number out to anyone.";
                break;
            case QUESTION_TYPES.WHERE_ARE_YOU:
                if (HomelessManager.instance.GetCharacterCallAvailability(TRAMP_TYPES.JOE) == CALL_RESPONSES.ANSWERED_FROM_PARK)
                    responseText = "I'm in the park at the moment, might be out later.";
                else
                    responseText = "I'm outside right now, over this way.";
                HomelessManager.instance.GetCharacter(currentTrampType).stateForcedToday = true;
                break;
            case QUESTION_TYPES.GO_TO_PARK:
                responseText = isPositive ? "Now? Ok, sure." : "I'm going there soon, but just to sleep. Another time?";
                break;
            case QUESTION_TYPES.SPECIAL_ACTION:
                // Used only to choose the refusal text: no addiction at all gives the sober line,
                // and an addiction without a sober day or with status below 2 gives the effort
                // line.
                bool hasAddiction = MaladyManager.instance.HasMalady(MaladyTypes.CIG_ADDICT)
                    || MaladyManager.instance.HasMalady(MaladyTypes.ALC_ADDICT)
                    || MaladyManager.instance.HasMalady(MaladyTypes.DRUGS_ADDICT);
                if (isPositive)
                    responseText = "Yeah, I'm here for you.";
                else if (!hasAddiction)
                    responseText = "Really? You seem pretty sober and clean to me.";
                else
                    responseText = "I can tell you aren't trying.\nYou need to put some effort into quitting...";
                break;
        }
        return new Response { reponseText = responseText, theQuestionType = theQuestionType };
    }

    public Response GetDealerResponse(QUESTION_TYPES theQuestionType, bool isPositive)
    {
        string responseText = string.Empty;
        switch (theQuestionType)
        {
            case QUESTION_TYPES.NORMAL_TIP_TALK:
                HomelessManager.instance.GetCharacter(currentTrampType).Talk(false);
                break;
            case QUESTION_TYPES.SHARE_NUMBERS:
                responseText = isPositive ? "Yeah, then you can call me, anytime you need..." : "Nah, I don't hand my number out to anyone.";
                break;
            case QUESTION_TYPES.WHERE_ARE_YOU:
                // The dealer always gives the same directions and marks his state as forced for
                // today, without checking where he is.
                responseText = "You can find me over this way...";
                HomelessManager.instance.GetCharacter(currentTrampType).stateForcedToday = true;
                break;
            case QUESTION_TYPES.GO_TO_PARK:
                // The dealer agrees whatever the flag says; his menu never shows button 4.
                responseText = "Now? Ok, sure.";
                break;
            case QUESTION_TYPES.SPECIAL_ACTION:
                responseText = isPositive ? "Yeah, you got enough to pay?" : "Nah, I got nothing for ya.";
                break;
        }
        return new Response { reponseText = responseText, theQuestionType = theQuestionType };
    }

    /// <summary>
    /// Maggie's unlock speech, lasting 3 × 3.95 + 1.7 = 13.55 s plus the zoom and panel motion.
    /// Because this returns DoUnlockZoom's enumerator, the coroutine started by name is the shared
    /// one, and StopAllCoroutines still ends it.
    /// </summary>
    private IEnumerator DoSyndicateUnlockZoom()
    {
        return DoUnlockZoom(TRAMP_TYPES.MAGGIE, new[]
        {
            "I was thinking, since ya seem like a decent person...",
            "...you could stick with us and we can pool our cash together n' share evenly.",
            "That way, if any of us are short, we still get to eat!",
            "Come see me in the evenings if you're interested..."
        }, 1.7f);
    }

    private IEnumerator DoTeachingUnlockZoom()
    {
        return DoUnlockZoom(TRAMP_TYPES.BILL, new[]
        {
            "Hey there.\nYou've been doing some good out here...",
            "...how about I teach you about how to\nkeep going on the street.",
            "I'm old and I've got a lot of stories\nthat you might find useful...",
            "...But only if you stay kind to the others out here."
        }, 1.9f);
    }

    private IEnumerator DoJoeSupportUnlockZoom()
    {
        return DoUnlockZoom(TRAMP_TYPES.JOE, new[]
        {
            "Hey. I just wanted to say thanks for helping me.",
            "If you ever need the same kind of support...",
            "...I'm here for you. Also got some good deals on trading too.",
            "...Just try not to fall down the same hole I did."
        }, 1.9f);
    }

    /// <summary>
    /// Unlock variant of DoZoom: it zooms and fades in first, lets the speaker say each line, and
    /// only then slides the panel in and enables input, so no button can be pressed during the
    /// speech. Every line but the last waits 3.95 s; the last waits lastLinePause.
    /// </summary>
    private IEnumerator DoUnlockZoom(TRAMP_TYPES speaker, string[] lines, float lastLinePause)
    {
        isShowing = true;

        GameObject targetZoomObject;
        Vector3 targetPosition;
        PrepareZoomIn(out targetZoomObject, out targetPosition);

        float speed = 1f;
        // Each frame moves a fraction t of the remaining distance, so the motion eases out. It
        // stops when t passes 1, which may leave the object just short of the target. At speed 1
        // this takes about one second.
        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            if (currentType != TalkZoomTypes.NO_ZOOM)
                targetZoomObject.transform.localPosition = Vector3.Lerp(targetZoomObject.transform.localPosition, targetPosition, t);
            bottomBorder.transform.localPosition = Vector3.Lerp(bottomBorder.transform.localPosition, bottomBorderPosition, t);
            // The alpha is clamped at 1, so with t doubled the panel is fully visible halfway
            // through, at about 0.5 s.
            talkCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t * 2f);
            yield return null;
        }

        for (int i = 0; i < lines.Length; i++)
        {
            HomelessManager.instance.GetCharacter(speaker).SaySomething(lines[i]);
            yield return new WaitForSeconds(i < lines.Length - 1 ? 3.95f : lastLinePause);
        }

        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            MovePanelTowards(-240f, t);
            yield return null;
        }

        talkCanvasGroup.interactable = talkCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Standard zoom-in: zoom object, panel, border and fade move together. After about a second
    /// the camp speech is switched on for the current character, the character starts talking, and
    /// the buttons take input.
    /// </summary>
    private IEnumerator DoZoom()
    {
        isShowing = true;

        GameObject targetZoomObject;
        Vector3 targetPosition;
        PrepareZoomIn(out targetZoomObject, out targetPosition);

        float speed = 1f;
        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            if (currentType != TalkZoomTypes.NO_ZOOM)
                targetZoomObject.transform.localPosition = Vector3.Lerp(targetZoomObject.transform.localPosition, targetPosition, t);
            MovePanelTowards(-240f, t);
            bottomBorder.transform.localPosition = Vector3.Lerp(bottomBorder.transform.localPosition, bottomBorderPosition, t);
            talkCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t * 2f);
            yield return null;
        }

        // The camp's own speech coroutine is stopped so it can't hide the speech object switched
        // on just below.
        CampMenu.instance.StopCoroutine("showSpeech");
        if (currentTrampType == TRAMP_TYPES.MAGGIE)
            CampMenu.instance.maggieSpeechObject.SetActive(true);
        if (currentTrampType == TRAMP_TYPES.JOE)
            CampMenu.instance.joeSpeechObject.SetActive(true);

        HomelessManager.instance.GetCharacter(currentTrampType).Talk(false);
        talkCanvasGroup.interactable = talkCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Reverses the zoom-in. Any zoom type other than camp is restored through the bridge menu and
    /// object. The object eases back to the local origin and scale one, the border returns to its
    /// saved position, the panel slides out to x -550, and input and isShowing are cleared at the
    /// end.
    /// </summary>
    private IEnumerator DoZoomOut()
    {
        Vector3 targetPosition = Vector3.zero;
        GameObject targetZoomObject;

        if (currentType == TalkZoomTypes.CAMP)
        {
            CampMenu.instance.DoPanelMoveIn();
            targetZoomObject = campZoomObject;
        }
        else
        {
            BridgeMenu.instance.DoPanelMoveIn();
            targetZoomObject = bridgeZoomObject;
        }

        float speed = 1f;
        if (currentType != TalkZoomTypes.NO_ZOOM)
            iTween.ScaleTo(targetZoomObject, Vector3.one, 1.5f);

        for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
        {
            targetZoomObject.transform.localPosition = Vector3.Lerp(targetZoomObject.transform.localPosition, targetPosition, t);
            bottomBorder.transform.localPosition = Vector3.Lerp(bottomBorder.transform.localPosition, origBottomBorderPos, t);
            // Fades out over the first half second for the same reason the zoom-in fades in over
            // one.
            talkCanvasGroup.alpha = Mathf.Lerp(1f, 0f, t * 2f);
            MovePanelTowards(-550f, t);
            yield return null;
        }

        responseInProgress = false;
        isShowing = false;
        talkCanvasGroup.interactable = talkCanvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Picks the zoom object and its target for the current type, defaulting to the bridge, and
    /// pushes that menu's panel back. A NO_ZOOM talk still gets the bridge pair, but the callers
    /// leave its position alone and no scale tween starts.
    /// </summary>
    private void PrepareZoomIn(out GameObject targetZoomObject, out Vector3 targetPosition)
    {
        targetPosition = bridgeZoomedPosition;
        targetZoomObject = bridgeZoomObject;

        if (currentType == TalkZoomTypes.CAMP)
        {
            targetPosition = campZoomedPosition;
            targetZoomObject = campZoomObject;
            CampMenu.instance.DoPanelMoveBack();
        }
        else if (currentType == TalkZoomTypes.BRIDGE)
        {
            BridgeMenu.instance.DoPanelMoveBack();
        }

        // z is zeroed so the lerps run only in the 2D plane, whatever depth the inspector values
        // hold.
        bottomBorderPosition = new Vector3(bottomBorderPosition.x, bottomBorderPosition.y, 0f);
        targetPosition = new Vector3(targetPosition.x, targetPosition.y, 0f);

        if (currentType != TalkZoomTypes.NO_ZOOM)
            iTween.ScaleTo(targetZoomObject, zoomAmount, 1.5f);
    }

    /// <summary>
    /// Eases only the panel's x toward targetX by fraction t of the remaining distance; y and z are
    /// kept. Callers use -240 for the shown position and -550 for the hidden one.
    /// </summary>
    private void MovePanelTowards(float targetX, float t)
    {
        Vector3 panelPosition = thePanel.localPosition;
        float x = Mathf.Lerp(panelPosition.x, targetX, t);
        thePanel.localPosition = new Vector3(x, panelPosition.y, panelPosition.z);
    }
}
