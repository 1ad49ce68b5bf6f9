/*
 * Runs the round. Play starts a coroutine that repeatedly picks a spawn delay from the elapsed
 * time and shows an enemy, or rarely a thief, in one of six slots through the ButtonController's
 * animation arrays. Score is kept here, and CalculateCoins turns each new hundred points into 10
 * coins saved in PlayerPrefs. instruction selects a fixed-slot mode (0) or random slots (1).
 * stopEnemy and ready gate spawning, and the static instance lets other scripts reach the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    #region Ini variable
    public int posEnemy;
    public int numberEnemy;
    public int probDropItem;
    public bool dropItem;
    public int instruction;
    public GameObject[] button;
    public GameObject[] enemyAni;
    public GameObject[] Miss;
    public GameObject InstLabel;
    public GameObject FightLabel;
    public GameObject ScoreLabel;
    public GameObject ScoreLabel1;
    public GameObject Score;
    public int score;
    public Boolean ready;
    public GameObject buttonCon;
    ButtonController bc;
    public float myTime;
    public GameObject GameOverShadow;
    public GameObject ButtonPause;
    public GameObject InsShadow;
    public GameObject coinThiefEffect;

    public int coins;
    public Boolean notAd;
    public bool stopEnemy;
    public int t;
    public GameObject effectCoin;

    #endregion
    // Use this for initialization
    void Awake()
    {
        // Set in Awake so other scripts can use GameManager.instance from their Start.
        instance = this;
    }
    void Start()
    {

        stopEnemy = true;
        dropItem = false;
        instruction = PlayerPrefs.GetInt("Instruction");
        ready = false;
        bc = buttonCon.GetComponent<ButtonController>();
        // t is the next score at which coins are paid; starting it at the current score lets the
        // first hundred reached pay out.
        t = getScore();
        
        print("" + SystemInfo.deviceModel);
        // Whatever PlayerPrefs held, instruction is 0 after Start, so spawning uses the fixed-slot
        // branch until it becomes 1.
        instruction = 0;
    }
   
    // Update is called once per frame
    void Update()
    {
        myTime += Time.deltaTime;

    }
    public void CalculateCoins()
    {
        // Pays once per hundred: the score must reach t and be within 3 of a multiple of 100, so
        // jumping past the mark by up to 3 still counts. Example: score 203 with t at 200 gives
        // 203 % 100 = 3, which pays 10 coins and sets t to 200 + 100 = 300; a score of 204 would
        // not pay.
        if (getScore() >= t && getScore() % 100 < 4)
        {
            if (getScore() >= 100)
            {
                coins += 10;
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 10);
                PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") + 10);
                PlayerPrefs.SetInt("CoinsEarnedInThisTurn", PlayerPrefs.GetInt("CoinsEarnedInThisTurn") + 10);
                t = ((getScore() - getScore() % 100) + 100);
                bc.soundManger.Coin.Play();
                effectCoin.SetActive(true);
                effectCoin.GetComponent<TweenAlpha>().Play();
                effectCoin.GetComponent<TweenPosition>().Play();
                
            }
        }
    }
    public void RandomPos()
    {
        // Range(1, 7) yields 1 to 6, and the arrays are indexed with posEnemy - 1.
        posEnemy = UnityEngine.Random.Range(1, 7);
        thief[posEnemy - 1] = UnityEngine.Random.Range(0, 250);
        // A roll of exactly 120 out of 0-249 (1 in 250) turns the slot into a thief. Otherwise an
        // enemy appears only if the slot is not flagged as a thief. RandomPos never clears
        // isThief, so a flagged slot shows no enemy here until RandomEnemy resets the flag.
        if (thief[posEnemy - 1]==120)
        {
            isThief[posEnemy - 1] = true;
            bc.ThiefAnimation[posEnemy - 1].SetActive(true);
        }
        else
        {
            if (isThief[posEnemy - 1]==false)
            {
                bc.EnemyAnimation[posEnemy - 1].SetActive(true);
            }
        }
    }

    IEnumerator delayStop()
    {
        yield return new WaitForSeconds(1f);
        // notAd becomes true one second after the fixed-slot spawn.
        notAd = true;
    }
    public void XuatHienEnemy()
    {
        // stopEnemy is true from Start, so nothing spawns until it is cleared.
        if (stopEnemy == false)
        {
    if (instruction==0)
            {
                posEnemy = 2;
                bc.EnemyAnimation[1].SetActive(true);
                ButtonPause.SetActive(false);
                StartCoroutine(delayStop());
                InstLabel.SetActive(true);
            }
            else
            {
                RandomPos();
                InstLabel.SetActive(false);
            }
            // Clears the Hit flag for the slot just used; a posEnemy outside 1-6 matches no case.
            switch (posEnemy)
            {
                case 1:
                    bc.Hit1 = false;
                   
                    break;
                case 2:
                    bc.Hit2 = false;
                    break;
                case 3:
                    bc.Hit3 = false;
                    break;
                case 4:
                    bc.Hit4 = false;
                    break;
                case 5:
                    bc.Hit5 = false;
                    break;
                case 6:
                    bc.Hit6 = false;
                    break;
            }
        }
        
    }
    public void resetGame()
    {
        // Loops over button.Length and indexes enemyAni and bc.ThiefAnimation with the same i, so
        // those arrays must be at least as long.
        for (int i = 0; i < button.Length; i++)
        {
            button[i].SetActive(false);
            enemyAni[i].SetActive(false);
            bc.ThiefAnimation[i].SetActive(false);
            coinThiefEffect.SetActive(false);
            effectCoin.SetActive(false);
        }
    }
    public void Play()
    {
        myTime = 0;
        // myTime restarts at 0 so changeTimeSpawn begins again from its first, slowest tier.
        StartCoroutine(StartGame());
    }
    #region Random Spawn Time
    IEnumerator StartGame()
    {
       // ready is checked before each spawn, after the previous wait, so clearing it ends the loop
       // on the next pass; if ready is false when Play runs, nothing spawns.
       while(ready)
       {
           changeTimeSpawn();
           XuatHienEnemy();
           yield return new WaitForSeconds(spawnDelay);
       }
    }
    
    public bool stopSpawn;
    public float spawnDelay;
    float spawnTimeMax;
    float spawnTimeMin;
    int x;
    void changeTimeSpawn()
    {
        // Elapsed play time picks a tier of delay bounds: the larger bound falls from 1.1 s to
        // 0.55 s after 420 s, and the smaller from 0.3 s to 0. From 30 s on, extra spawns are
        // rolled: up to 70 s RandomNumberEnemy spawns a second enemy at once, and after that
        // RandomNumberEnemy1 zeroes the next wait instead.
        if (myTime < 10)//0-10 giay
        {
            spawnTimeMax = 1.1f;
            spawnTimeMin = 0.3f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);

        }
        if (myTime >= 10 && myTime < 30)//10-30 giay
        {
            spawnTimeMax = 1.1f;
            spawnTimeMin = 0.2f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);

        }
        if (myTime >= 30 && myTime < 50)//30-50 giay
        {
            spawnTimeMax = 1.1f;
            spawnTimeMin = 0.1f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy();
        }
        if (myTime >= 50 && myTime < 70)//50-70 giay
        {
            spawnTimeMax = 1f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy();
        }
        if (myTime >= 70 && myTime < 90)//70-90 giay
        {
            spawnTimeMax = 1f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();

        }
        if (myTime >= 90 && myTime < 110)//90-110 giay
        {
            spawnTimeMax = 0.9f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();

        }
        if (myTime >= 110 && myTime < 150)//110-150 giay
        {
            spawnTimeMax = 0.8f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();

        }
        if (myTime >= 150 && myTime < 240)//150-240 giay
        {
            spawnTimeMax = 0.7f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();

        }
        if (myTime >= 240 && myTime < 420)//240-420 giay
        {
            spawnTimeMax = 0.6f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();

        }
       
        if (myTime >= 420)//sau 420 giay
        {
            spawnTimeMax = 0.55f;
            spawnTimeMin = 0f;
            spawnDelay = UnityEngine.Random.Range(spawnTimeMax, spawnTimeMin);
            RandomNumberEnemy1();
           
        }
       
    }
    public void RandomNumberEnemy()
    {
        // numberEnemy is 1 or 2. A 2 spawns at once; otherwise a second 1-or-2 roll gives another
        // chance, so the extra spawn happens with probability 1/2 + 1/2 × 1/2 = 3/4.
        numberEnemy = UnityEngine.Random.Range(1, 3);
        
        
        if (numberEnemy == 2)
        {
            print("numberEnemy");
            XuatHienEnemy();
            
        }
        else
        {
            int rdXuatHienEnemy = UnityEngine.Random.Range(1, 3);
            if (rdXuatHienEnemy==2)
            {
                XuatHienEnemy();
            }
        }
        
    }
    public void RandomNumberEnemy1()
    {
        // Same 3/4 odds as RandomNumberEnemy, but instead of spawning here it sets spawnDelay to
        // zero, making the wait that StartGame yields right after this pass zero.
        numberEnemy = UnityEngine.Random.Range(1, 3);
       
        if (numberEnemy == 2)
        {


            print("numberEnemy");
            spawnDelay = 0;
            

        }
        else
        {
            int rdXuatHienEnemy = UnityEngine.Random.Range(1, 3);
            if (rdXuatHienEnemy == 2)
            {
                spawnDelay = 0;
            }
        }
        
    }
    #endregion
    #region Random Item effect

    public void RandomDropItem()
    {
        
        // Only a roll of exactly 50 out of 0-99, a 1 in 100 chance, sets dropItem; nothing here
        // sets it back to false.
        probDropItem = UnityEngine.Random.Range(0, 100);
        if (probDropItem == 50)
        {
            dropItem = true;
        }
    }
    #endregion

    #region Random Enemy
    public bool pos1;
    public bool pos2;
    public bool pos3;
    public bool pos4;
    public bool pos5;
    public bool pos6;
    public bool[] isThief;
    public int[] thief;
    public void RandomEnemy() //tinh tần suất xuất hiện của Enemy và thief
    {

        // Uses posEnemy as already chosen, so it must be 1 to 6. A roll of 150 out of 0-299 (1 in
        // 300) shows a thief; any other roll clears the slot's thief flag and shows an enemy.
        if (instruction == 1)
        {
            thief[posEnemy - 1] = UnityEngine.Random.Range(0, 300);

            if (thief[posEnemy - 1] == 150)
            {
                isThief[posEnemy - 1] = true;
                bc.ThiefAnimation[posEnemy - 1].SetActive(true);
            }
            else
            {
                isThief[posEnemy - 1] = false;
                bc.EnemyAnimation[posEnemy - 1].SetActive(true);


            }
        }
        else
        {
            // Outside instruction 1, the enemy always appears in the second slot.
            bc.EnemyAnimation[1].SetActive(true);
            print("instruction = 0");
        }

    }
    #endregion
    #region xep hang
    public void setScore(int x)
    {
        score = x;
    }
    public int getScore()
    {
        return score;
    }
    #endregion
}
