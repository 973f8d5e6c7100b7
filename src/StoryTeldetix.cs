/*
 * Reveals each story string character by character after `startDelay`, pauses a second at the end
 * of each, then moves to the next. After the last string it sends GameStart to `manager`. `Update`
 * advances `timeElapsed` at eight times real time, and `GetWords` shows that many characters
 * scaled by `wordsPerSecond`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryTeldetix : MonoBehaviour
{

    public String[] storyText;
    public float wordsPerSecond = 1f, startDelay = 1f;
    float timeElapsed;
    public bool textAnimBool;
    public Text textGO;
    public int textInt;
    public GameObject manager;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartDelayE());
    }

    // Update is called once per frame
    void Update()
    {
        if (textAnimBool)
        {
            timeElapsed += Time.deltaTime * 8f;
            textGO.text = GetWords(storyText[textInt], timeElapsed * wordsPerSecond);
        }
    }

    IEnumerator StartDelayE()
    {
        yield return new WaitForSeconds(startDelay);
        textAnimBool = true;
    }
    string GetWords(string text, float wordCount)
    {
        float wordsToShow = wordCount;
        for (int i = 0; i < text.Length; i++)
        {
            wordsToShow -= 1f;
            if (wordsToShow <= 0f)
            {
                // Counts characters, not words: a count of 3.5 drops to 2.5, 1.5, 0.5 and then
                // -0.5 at i=3, so three characters show.
                return text.Substring(0, i);
            }
            // Reaching the last index with count left clears `textAnimBool`, so `Update` stops and
            // the coroutine starts once per string. An empty string never gets here and stays
            // showing.
            if (i == text.Length - 1)
            {
                // Reached the end
                textAnimBool = false;
                StartCoroutine(DelayNextStringE());
            }
        }

        return text;

    }
    IEnumerator DelayNextStringE()
    {
        yield return new WaitForSeconds(1f);
        // Advances only while a next string exists, resetting the text and timer so it types from
        // the start.
        if (textInt < (storyText.Length - 1))
        {
            textInt++;
            textGO.text = string.Empty;
            timeElapsed = 0;
            textAnimBool = true;
        }
        else
        {
            manager.SendMessage("GameStart");
        }
    }
}
