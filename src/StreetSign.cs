/*
 * Shows one random street name on a TextMesh with a St or Rd suffix, flagging the chosen index in
 * an array shared by every sign.
 */
using UnityEngine;

public class StreetSign : MonoBehaviour
{
    //define variables
    public TextMesh theText;
    public string[] namesList;
    private static bool[] nameUsed;

    void Start()
    {
        //check if empty
        if (nameUsed == null)
        {
            // Allocated only once for all signs, sized by the first sign's list.
            nameUsed = new bool[namesList.Length];
        }
        SetText();
    }

    void SetText()
    {
        //for number of lines in namesList loop through
        for (int i = 0; i < namesList.Length; i++)
        {
            int r = Random.Range(0, 10);
            // Range excludes 10, so 0 to 4 give St: five of ten.
            if (r < 5)
            {
                // Modifies namesList itself.
                namesList[i] = namesList[i] + "  St";
            }
            else
                namesList[i] = namesList[i] + "  Rd";
        }
        //give 1 random text
        int index = Random.Range(0, namesList.Length);
        nameUsed[index] = true;
        theText.text = namesList[index];
    }

    public static void Reset()
    {
        for (int i = 0; i < nameUsed.Length; i++)
        {
            nameUsed[i] = false;
        }
    }
}
