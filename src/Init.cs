/*
 * Sets up the title scene and starts the game scene when the start button is pressed. `Start`
 * darkens one letter per ending that has been reached. Once endings 1–3 are all done, it reveals
 * the tips text, filling it in only after ending 4 as well. `StartGame` starts the same kind of
 * held-back load as `Ending`. `Update` counts a fake progress value to 100 per frame, then lets
 * the load activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Init : MonoBehaviour
{
    public Text wordL;
    public Text wordI;
    public Text wordF;
    public Text wordE;
    public Text finalEndingTips;

    AsyncOperation operation;
    public Text loadingText;
    float curProgressValue;
    public Button btnStartGame;
    bool isLoading = false;
    void Start()
    {
        // Forces windowed mode each time the title scene starts.
        Screen.fullScreen = false;
        if (GameData.finishEnd1Count>0)
        {
            // Opaque black marks the letter as earned; letters for unreached endings keep their
            // editor color.
            wordL.color = new Color32 (0,0,0,255);
        }
        if (GameData.finishEnd2Count>0)
        {
            wordI.color = new Color32 (0,0,0,255);
        }
        if (GameData.finishEnd3Count>0)
        {
            wordF.color = new Color32 (0,0,0,255);
        }
        if (GameData.finishEnd4Count>0)
        {
            wordE.color = new Color32 (0,0,0,255);
        }
        if (GameData.finishEnd1Count>0 && GameData.finishEnd2Count>0 && GameData.finishEnd3Count>0)
        {
            if (GameData.finishEnd4Count>0)
            {
                // This repeats the earlier coloring of E, which the check above already did.
                wordE.color = new Color32 (0,0,0,255);
                // The tips text is replaced only once ending 4 is reached; otherwise it keeps its
                // existing text but still turns black.
                finalEndingTips.text = "L = Lost\n"
                                     + "I=?\n"
                                     + "F=Found\n"
                                     + "E=Expect\n"
                                     + "Thank you for your playing";
            }
            finalEndingTips.color = new Color32 (0,0,0,255);
        }
        btnStartGame.onClick.AddListener(StartGame);
    }

    // Update is called once per frame
    void Update()
    {
        if (isLoading)
        {
            int endValue = 100;
            if (curProgressValue < endValue)
            {
                curProgressValue++;
            }

            loadingText.text = "Loading..." + curProgressValue.ToString() + "%";

            // Scene activation waits for the counter, so the switch comes about 100 frames after
            // the click.
            if (curProgressValue == endValue)
            {
                operation.allowSceneActivation = true;
                loadingText.text = "OK";
            }
        }
    }

    public void StartGame()
    {
        // Loading starts only from the title scene, and only once.
        if (SceneManager.GetActiveScene().name == "EntryScene" && !isLoading)
        {
            StartCoroutine(AsyncLoading());
            isLoading = true;
        }
    }
    /*进度条*/
    IEnumerator AsyncLoading()
    {
        operation = SceneManager.LoadSceneAsync("GameScene");
        // Holds the loaded game scene inactive until `Update` allows activation at 100%.
        operation.allowSceneActivation = false;
        yield return operation;
    }
}
