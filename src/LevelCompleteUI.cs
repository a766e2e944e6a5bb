/*
 * Animates the level results screen as a chain of typewriter steps. Go clears the fields, fills
 * the par values at once and types the level name. When a ShowTextCRT run has fully shown its line
 * and held it for its hold time, it raises textComplete and advances index, and Update reacts by
 * starting the next step: shots, then time, then grade, then revealing the Continue button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : MonoBehaviour
{
    public LevelDat completeDat;
    public Text LevelName;
    public Text myShots;
    public Text ParShots;
    public Text myTime;
    public Text ParTime;
    public Text FinalGrade;
    public Button Continue;

    /// <summary>
    /// Shared by all typing runs and reset when each finishes; Update starts the next run only
    /// after the previous one ends, so runs do not overlap.
    /// </summary>
    private float dTime;
    private int index;
    private bool textComplete;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (textComplete)
        {
            textComplete = false;
            // index is already 1 when the level name finishes, so the shots step comes first and
            // case 4 ends the chain without starting another run.
            switch (index)
            {
                case 1:
                    StartCoroutine(ShowTextCRT(myShots, completeDat.CurShot.ToString(), 2));
                    break;
                case 2:
                    StartCoroutine(ShowTextCRT(myTime, completeDat.CurTime.ToString(), 4));
                    break;
                case 3:
                    StartCoroutine(ShowTextCRT(FinalGrade, "A", 4));
                    break;
                case 4:
                    Continue.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }

    public void Go(LevelDat _newDat)
    {
        completeDat = _newDat;
        Continue.gameObject.SetActive(false);
        dTime = 0;
        index = 0;
        textComplete = false;

        myShots.text = "";
        LevelName.text = "";
        myTime.text = "";
        FinalGrade.text = "";

        ParShots.text = completeDat.ShotPar.ToString();
        ParTime.text = completeDat.TargetTime.ToString();

        StartCoroutine(ShowTextCRT(LevelName, completeDat.SceneName, 3f));

        }

    IEnumerator ShowTextCRT(Text _t, string _line, float _time)
    {
        int letterIndex = 0;
        string CurText = "";
        bool drawing = true;
        bool statePass = true;
        while (statePass)
        {
            if(CurText.Length < _line.Length)
            {
                // drawing flips every frame, so a new letter appears only every second frame.
                drawing = !drawing;
                if (drawing)
                {
                    // letterIndex starts at 0, so a 3-character line shows 0, 1, 2 and 3
                    // characters on frames 2, 4, 6 and 8; an empty line skips typing and goes
                    // straight to the hold.
                    CurText = _line.Substring(0, letterIndex);
                    letterIndex++;
                    _t.text = CurText;
                }
            }
            if (CurText.Length == _line.Length)
            {
                // The full line stays on screen for _time seconds before the next step is
                // signalled.
                dTime += Time.deltaTime;
                if (dTime > _time)
                {
                    statePass = false;
                    textComplete = true;
                    dTime = 0;
                    index++;
                }
            }
            yield return null;
        }
    }

    public void GoNext()
    {
        // Loads the level named by the completed level's NextScene through GameManager.
        GameManager.instance.MoveTo(completeDat.NextScene);
    }

}
