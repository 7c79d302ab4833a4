/*
 * Unlocks level-select buttons from the player's saved level progress, enabling each button whose
 * level has a record and the first one after the last recorded level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class LevelSelectionNumbers : MonoBehaviour
{


    public List<GameObject> Levels;
    private Text tempText;
    private Button tempButton;
    void Start()
    {

        updateLevelProgression();

    }
    void OnEnable()
    {
    }
    void SetNumbers()
    {
        // Pads the labels to two digits: index 0 shows "01" and index 9 shows "10".
        for (int i = 0; i < Levels.Count; i++)
        {
            tempText = Levels[i].transform.GetChild(0).GetComponent<Text>();
            if (i >= 9)
            {
                tempText.text = "" + (i + 1);
            }
            else
            {
                tempText.text = "0" + (i + 1);
            }
            tempText.fontStyle = FontStyle.Bold;
            tempText.fontSize = 60;
            tempText.gameObject.SetActive(true);



        }
    }

    private void updateLevelProgression()
    {
        UserLevel currentUserLevel = new UserLevel();
        UserLevel previousUserLevel = new UserLevel();

        // previousUserLevel starts non-null, so the first button is enabled. For example, with
        // records for levels 0 and 1 only, button 2 is enabled because level 1 has a record, and
        // button 3 is disabled.
        for (int i = 0; i < Levels.Count; i++)
        {
            tempButton = Levels[i].GetComponent<Button>();
            currentUserLevel = meGameController.getInstance.getUserLevel(i);

            if (currentUserLevel != null || previousUserLevel != null)
            {
                tempButton.interactable = true;
                previousUserLevel = currentUserLevel;
            }
            else if (i > 0)
            {
                tempButton.interactable = false;
            }
            

        }
    }
}
