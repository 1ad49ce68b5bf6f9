/*
 * Runs the game-over screen. When enabled, it moves the object named StickFU to x = -10, may show
 * the rating prompt, submits the stored best score, asks for the player's rank, and sets
 * GM.instruction back to 0. Each frame it records a new best score, reads the rank again and
 * rewrites the score, best-score, coin and rank labels, each paired with a shadow copy. The
 * remaining methods are button handlers for the share, nice-score and rating popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameOverManager : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject scoreGameOver;
    public GameObject scoreGameOverShadow;
    public GameObject bestScore;
    public GameObject bestScoreShadow;
    public GameObject coins;
    public GameObject coinsShadow;
    public GameObject PlayerCustom;
    #region PopupShareScore
    public GameObject[] PopUpshareScore;
    public GameObject[] PopUpshareScore1;
    #endregion

    #region EventHienRate5Star
    public GameObject[] Rate5Stars;
    #endregion
    #region PopupShareNiceScore
    public GameObject[] PopupShareNiceScore;
    #endregion
    GameManager GM;
    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start has run.
    /// </summary>
    public static GameOverManager current;
    #region
    public GameObject worldRank;
    public GameObject worldRankShadow;
    long rank;
    #endregion
    #region Best Score
    public Boolean isBestScore;
    #endregion
    /// <summary>
    /// Leaderboard id passed to every SubmitScore and GetCurrentPlayerRank call in this class.
    /// </summary>
    string leaderBoardIDIOS = "com.brivetix.snipershooterstickman2";
    // Use this for initialization
    void Awake()
    {
        GM = gameManager.GetComponent<GameManager>();
    }
    void Start()
    {
        current = this;
    }
    void OnEnable()
    {
        GameObject.Find("StickFU").transform.position = new Vector3(-10, -0.29f, 0);
      
        EventHienRate5Star();

        
        // Submits the best score from PlayerPrefs, not the round's score; HighScore submits again
        // if this round beats it.
        SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderBoardIDIOS, PlayerPrefs.GetInt("BestScore"));
        rank = SA_Singleton<UM_GameServiceManager>.instance.GetCurrentPlayerRank(leaderBoardIDIOS);
        GM.instruction = 0;
    }
    // Update is called once per frame
    void Update()
    {
        // Runs before the labels are written, so a new best shows in the same frame.
        HighScore();
        rank = SA_Singleton<UM_GameServiceManager>.instance.GetCurrentPlayerRank(leaderBoardIDIOS);
        scoreGameOver.GetComponent<UILabel>().text = "SCORE: " + GM.getScore();
        scoreGameOverShadow.GetComponent<UILabel>().text = "SCORE: " + GM.getScore();
        bestScore.GetComponent<UILabel>().text = "BEST SCORE: " + PlayerPrefs.GetInt("BestScore");
        bestScoreShadow.GetComponent<UILabel>().text = "BEST SCORE: " + PlayerPrefs.GetInt("BestScore");
        coins.GetComponent<UILabel>().text = "YOU GOT " + PlayerPrefs.GetInt("CoinsEarnedInThisTurn") + " COINS";
        coinsShadow.GetComponent<UILabel>().text = "YOU GOT " + PlayerPrefs.GetInt("CoinsEarnedInThisTurn") + " COINS";
        // A rank of 0 is shown as still calculating; since the rank is requested again every
        // frame, the label updates once a real value arrives.
        if (rank==0)
        {
            worldRank.GetComponent<UILabel>().text = "WORLD RANK: CALCULATING...";
            worldRankShadow.GetComponent<UILabel>().text = "WORLD RANK: CALCULATING...";
        }
        else
        {
            worldRank.GetComponent<UILabel>().text = "WORLD RANK: " + rank;
            worldRankShadow.GetComponent<UILabel>().text = "WORLD RANK: " + rank;
        }

    }


    #region PopupShare Screenshot
    IEnumerator PostScreenshot()
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // completed screen.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // Full-screen RGB24 texture without mipmaps; Apply uploads the copied pixels before the
        // texture is shared.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        tex.Apply();
        UM_ShareUtility.ShareMedia("Sniper Shooter Stickman 2", "Download Here :https://play.google.com/store/apps/details?id=com.brivetix.snipershooterstickman2", tex);
        Destroy(tex);
    }
    public void ClickNoPopUpShare()
    {
        PopUpshareScore[0].SetActive(false);
    }
    #endregion


    #region HighScore
    void HighScore()
    {
        // Once the stored best is raised to the current score, this test fails on later frames, so
        // the popup and submission happen once per new best.
        if (GM.getScore() > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", GM.getScore());
            isBestScore = true;
            PopUpshareScore[0].SetActive(isBestScore);
            SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderBoardIDIOS, PlayerPrefs.GetInt("BestScore"));
        }
    }
    #endregion

    #region PopupShareScore1

    public void ClickYesNiceScore()
    {
        PopUpshareScore[0].SetActive(false);
        PopupShareNiceScore[0].SetActive(true);
        // Writes the current round's score into the popup label as the best score.
        PopupShareNiceScore[1].GetComponent<UILabel>().text = "Best Score: " + GM.getScore();
        PlayerCustom.SetActive(true);
    }
    public void ClickBackNiceScore()
    {
        PopupShareNiceScore[0].SetActive(false);
        PlayerCustom.SetActive(false);
    }
    public void OnClickShareButton()
    {
        StartCoroutine(PostScreenshot());
    }
    public void OnClickNoShare2()
    {
        PopUpshareScore1[0].SetActive(false);
        PlayerCustom.SetActive(false);
    }
    #endregion
    #region EventHienRate5Star
    public void EventHienRate5Star()
    {
        print("rate"+ PlayerPrefs.GetInt("isRate"));
        print("play" + PlayerPrefs.GetInt("NumberPlay"));
        // The prompt appears only when CountToRate is 10 or more and isRate is still 0.
        if (PlayerPrefs.GetInt("CountToRate") >= 10 && PlayerPrefs.GetInt("isRate") == 0)
        {
            Rate5Stars[0].SetActive(true);
            Rate5Stars[1].GetComponent<UILabel>().text = "Do you like this game?\nHelp us rate 5 stars!\nThank you so much!";
        }
    }
    public void OnClickYesRate()
    {
        Rate5Stars[0].SetActive(false);
        // Setting isRate to 1 keeps the prompt from appearing again.
        PlayerPrefs.SetInt("isRate", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.brivetix.snipershooterstickman2");
    }
    public void OnClickNoRate()
    {
        // Declining resets CountToRate, so the prompt returns only after it reaches 10 again.
        PlayerPrefs.SetInt("CountToRate", 0);
        Rate5Stars[0].SetActive(false);
    }

    #endregion
}
