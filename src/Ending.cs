/*
 * Shows the ending screen chosen by the static `GameData` flags and counters, then reloads the
 * entry scene when retry is pressed. `Start` first checks whether endings 1–3 have each been
 * reached at least once. On the first such visit it only sets `isFinishNormal` and falls through
 * to the normal ending. From then on it shows either a hint or ending 4 and returns early.
 * Otherwise `currentEnd` picks the music and text. `retryGame` starts a held-back scene load that
 * `Update` releases once its frame-counted progress reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ending : MonoBehaviour
{
    public Text titleTxt;
    public Text contentTxt;
    public Text loadingText;
    public Button btnRetry;
    AsyncOperation operation;
    float curProgressValue;
    /// <summary>
    /// Stops a second click from starting another load while one is pending.
    /// </summary>
    bool isLoading = false;
    public AudioSource bgmPlayer;
    // Start is called before the first frame update
    void Start()
    {
        btnRetry.onClick.AddListener(retryGame);
        if (GameData.finishEnd1Count>0 && GameData.finishEnd2Count>0 && GameData.finishEnd3Count>0)
        {
            // `isFinishNormal` is set by the else branch below, so this branch only runs from the
            // second visit with all three endings done.
            if (GameData.isFinishNormal == true)
            {
                if (GameData.isGetFinalItem == false)
                {
                    titleTxt.text = "提示";
                    contentTxt.text = "又是你\n你已经来过了\n你\n就是你\n你说过想过完美人生\n那你试着在一切的开始回头看看?";
                    // Returning skips the switch, so no numbered ending is shown and the music is
                    // left as it was.
                    return;
                }
                else
                {
                    AudioClip bgmclip = Resources.Load<AudioClip>("Music/ending4");
                    if (bgmPlayer.isPlaying) {
                        bgmPlayer.Stop();
                    }
                    bgmPlayer.clip = bgmclip;
                    bgmPlayer.Play();
                    // `Init` reads this counter to darken its E letter and reveal the full tips
                    // text.
                    GameData.finishEnd4Count ++;
                    titleTxt.text = "这不是结局";
                    contentTxt.text = "想什么呢\n谁可以选择自己的出生？\n你\n也不例外\n刚刚发生的所有\n只是你的幻想\n罢了\nThank You For Your Playing";
                    return;
                }
            }
            else
            {
                // First visit with endings 1–3 all done: record it, then still show the ending for
                // `currentEnd`.
                GameData.isFinishNormal = true;
            }
        }

        // Any value other than 1, 2 or 3 leaves the texts and the music unchanged.
        switch (GameData.currentEnd)
        {
            case 1:
                AudioClip bgmclip1 = Resources.Load<AudioClip>("Music/ending1");
                if (bgmPlayer.isPlaying) {
                    bgmPlayer.Stop();
                }
                bgmPlayer.clip = bgmclip1;
                bgmPlayer.Play();
                titleTxt.text = "结局1";
                contentTxt.text = "你过着不错的日子\n但是你总会想起\n如果那时候\n你\n再努力一点，就一点\n是不是一切会变的更好?";
                break;
            case 2:
                AudioClip bgmclip2 = Resources.Load<AudioClip>("Music/ending2");
                if (bgmPlayer.isPlaying) {
                    bgmPlayer.Stop();
                }
                bgmPlayer.clip = bgmclip2;
                bgmPlayer.Play();
                titleTxt.text = "结局2";
                contentTxt.text = "平凡是福\n你总跟自己这么说\n但是总有一个夜晚\n你\n心里突然萌生了\n那么一丝不甘心";
                break;
            case 3:
                AudioClip bgmclip3 = Resources.Load<AudioClip>("Music/ending3");
                if (bgmPlayer.isPlaying) {
                    bgmPlayer.Stop();
                }
                bgmPlayer.clip = bgmclip3;
                bgmPlayer.Play();
                titleTxt.text = "结局3";
                contentTxt.text = "大家都觉得你混得很差\n连你自己都这么觉得\n但是\n你\n也不知道应该怎么去改变";
                break;
            default:
                break;
        }

       
    }

    // Update is called once per frame
    void Update()
    {
        if (isLoading)
        {
            int endValue = 100;
            if (curProgressValue < endValue)
            {
                // The counter rises one step per frame, not with real load progress, so the bar
                // takes about 100 frames; at 60 fps that is roughly 1.7 seconds.
                curProgressValue++;
            }

            loadingText.text = "Loading..." + curProgressValue.ToString() + "%";

            // Starting from 0 and adding exactly 1 each frame, the float reaches 100 exactly, so
            // this equality test does hold.
            if (curProgressValue == endValue)
            {
                // The scene switch happens only here, so the entry scene never appears before the
                // bar shows 100%.
                operation.allowSceneActivation = true;
                loadingText.text = "OK";
            }
        }
    }

    void retryGame()
    {

        if (SceneManager.GetActiveScene().name == "Ending" && !isLoading)
        {
            StartCoroutine(AsyncLoading());
            isLoading = true;
        }
    }

    /*进度条*/
    IEnumerator AsyncLoading()
    {
        operation = SceneManager.LoadSceneAsync("EntryScene");
        // With activation off, Unity keeps the loaded scene inactive and its progress stops at 0.9
        // until `Update` allows activation.
        operation.allowSceneActivation = false;
        yield return operation;
    }
}
