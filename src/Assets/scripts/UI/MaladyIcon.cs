/*
 * Shows one malady's icon in the UI. The Inspector supplies a MaladyTypes value and the sprites,
 * and the icon asks the shared MaladyManager.instance whether that malady is present. Awake hides
 * the image, and OnEnable then calls Setup, which shows or hides the image and picks its sprite
 * through SetSprite. SetText and ResetText hand the icon's type, or a reset, to the same manager,
 * which all of these methods read through its static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaladyIcon : MonoBehaviour
{
    /// <summary>
    /// Image whose enabled flag also serves as this icon's visible state; Setup reads it to tell a
    /// newly shown icon from one that was already shown.
    /// </summary>
    public Image theImage;
    /// <summary>
    /// Malady this icon stands for; it drives both the MaladyManager query in Setup and the sprite
    /// choice in SetSprite.
    /// </summary>
    public MaladyTypes type;

    /// <summary>
    /// Sprites assigned in the Inspector, one field per malady; SetSprite chooses among them by
    /// type.
    /// </summary>
    [Header("Sprites")]
    public Sprite alcAddictSprite;
    public Sprite alcHeadacheSprite;
    public Sprite alcToleranceSprite;
    public Sprite alcLiverSprite;
    public Sprite cigAddictSprite;
    public Sprite cigStressedSprite;
    public Sprite cigAppetiteLossSprite;
    public Sprite cigSmokersLungSprite;
    public Sprite depressionSprite;
    public Sprite knownCriminalSprite;
    public Sprite skinBonesSprite;
    public Sprite trustIssuesSprite;
    public Sprite paranoiaSprite;
    public Sprite anxietySprite;
    public Sprite learningDifficultiesSprite;
    public Sprite sociallyIneptSprite;
    public Sprite recoveringAddictSprite;
    public Sprite dopamineDisorderSprite;
    public Sprite oldInjurySprite;
    public Sprite outcastSprite;
    public Sprite autismSprite;
    public Sprite adhdSprite;
    public Sprite schizoSprite;
    public Sprite biPolarSprite;
    public Sprite needToForgetSprite;
    public Sprite ptsdSprite;
    public Sprite guardedSprite;
    public Sprite dysfunctionalSprite;
    public Sprite institutionalisedSprite;
    public Sprite maskingMasterSprite;
    public Sprite injuredSprite;
    public Sprite drugsAddictSprite;
    public Sprite drugsEmptySprite;
    public Sprite drugsBrokenSprite;
    public Sprite haggardSprite;
    public Sprite dirtyClothesSprite;

    /// <summary>
    /// Starts hidden so nothing shows until Setup has checked the malady; it also means the first
    /// Setup after enabling treats a present malady as newly shown.
    /// </summary>
    private void Awake()
    {
        theImage.enabled = false;
    }

    /// <summary>
    /// Runs on each enable, after Awake the first time, so the icon is refreshed whenever it or its
    /// parent is switched back on.
    /// </summary>
    private void OnEnable()
    {
        Setup();
    }

    public void Setup()
    {
        if(MaladyManager.instance.HasMalady(type))
        {
            // Only an icon going from hidden to shown moves to the front of its siblings, while
            // icons that were already visible keep their places, so the most recently gained
            // malady comes first. For example, with A already shown and B newly gained, B becomes
            // the first child and A follows it.
            if(!theImage.enabled)
            {
                transform.SetAsFirstSibling();
            }
            theImage.enabled = true;
        }
        else
        {
            // A malady the manager no longer reports is hidden but keeps its sibling position, so
            // if it is shown again the check above moves it to the front.
            theImage.enabled = false;
        }

        // The sprite is set even when the image is hidden, so it is already correct the next time
        // the image is enabled.
        SetSprite();
    }

    /// <summary>
    /// Passes this icon's type to MaladyManager.instance.SetText; ResetText below is its
    /// counterpart and passes no type.
    /// </summary>
    public void SetText()
    {
        MaladyManager.instance.SetText(type);
    }

    public void ResetText()
    {
        MaladyManager.instance.ResetText();
    }

    /// <summary>
    /// Maps type to its sprite field. A type that has no case in this switch leaves theImage.sprite
    /// as it was, with no default branch to clear or replace it.
    /// </summary>
    public void SetSprite ()
    {
        switch(type)
        {
            case MaladyTypes.ADHD:
                this.theImage.sprite = this.adhdSprite;
                break;
            case MaladyTypes.ALC_ADDICT:
                this.theImage.sprite = this.alcAddictSprite;
                break;
            case MaladyTypes.ALC_HEADACHES:
                this.theImage.sprite = this.alcHeadacheSprite;
                break;
            case MaladyTypes.ALC_LIVER_DAMAGE:
                this.theImage.sprite = this.alcLiverSprite;
                break;
            case MaladyTypes.ALC_TOLERANCE:
                this.theImage.sprite = this.alcToleranceSprite;
                break;
            case MaladyTypes.ANXIETY:
                this.theImage.sprite = this.anxietySprite;
                break;
            case MaladyTypes.AUTISM:
                this.theImage.sprite = this.autismSprite;
                break;
            case MaladyTypes.BI_POLAR:
                this.theImage.sprite = this.biPolarSprite;
                break;
            case MaladyTypes.CIG_ADDICT:
                this.theImage.sprite = this.cigAddictSprite;
                break;
            case MaladyTypes.CIG_APPETITE_LOSS:
                this.theImage.sprite = this.cigAppetiteLossSprite;
                break;
            case MaladyTypes.CIG_SMOKERS_LUNG:
                this.theImage.sprite = this.cigSmokersLungSprite;
                break;
            case MaladyTypes.CIG_STRESSED:
                this.theImage.sprite = this.cigStressedSprite;
                break;
            case MaladyTypes.DEPRESSION:
                this.theImage.sprite = this.depressionSprite;
                break;
            case MaladyTypes.DOPAMINE_DISORDER:
                this.theImage.sprite = this.dopamineDisorderSprite;
                break;
            case MaladyTypes.KNOWN_CRIMINAL:
                this.theImage.sprite = this.knownCriminalSprite;
                break;
            case MaladyTypes.LEARNING_DIFFICULTIES:
                this.theImage.sprite = this.learningDifficultiesSprite;
                break;
            case MaladyTypes.OLD_INJURY:
                this.theImage.sprite = this.oldInjurySprite;
                break;
            case MaladyTypes.OUTCAST:
                this.theImage.sprite = this.outcastSprite;
                break;
            case MaladyTypes.PARANOIA:
                this.theImage.sprite = this.paranoiaSprite;
                break;
            case MaladyTypes.RECOVERING_ADDICT:
                this.theImage.sprite = this.recoveringAddictSprite;
                break;
            case MaladyTypes.SCHIZOPHRENIA:
                this.theImage.sprite = this.schizoSprite;
                break;
            case MaladyTypes.SKIN_AND_BONES:
                this.theImage.sprite = this.skinBonesSprite;
                break;
            case MaladyTypes.SOCIALLY_INEPT:
                this.theImage.sprite = this.sociallyIneptSprite;
                break;
            case MaladyTypes.TRUST_ISSUES:
                this.theImage.sprite = this.trustIssuesSprite;
                break;
            case MaladyTypes.NEED_TO_FORGET:
                this.theImage.sprite = this.needToForgetSprite;
                break;
            case MaladyTypes.PTSD:
                this.theImage.sprite = this.ptsdSprite;
                break;
            case MaladyTypes.GUARDED:
                this.theImage.sprite = this.guardedSprite;
                break;
            case MaladyTypes.DYSFUNCTIONAL_PAST:
                this.theImage.sprite = this.dysfunctionalSprite;
                break;
            case MaladyTypes.INSTITUTIONALISED:
                this.theImage.sprite = this.institutionalisedSprite;
                break;
            case MaladyTypes.MASKING_MASTER:
                this.theImage.sprite = this.maskingMasterSprite;
                break;
            case MaladyTypes.INJURED:
                this.theImage.sprite = this.injuredSprite;
                break;
            case MaladyTypes.DIRTY_CLOTHES:
                this.theImage.sprite = this.dirtyClothesSprite;
                break;
        }
    }
}
