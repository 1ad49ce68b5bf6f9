/*
 * Drives one enemy in a lane. Each time it is enabled it resets to a start position and moves
 * along +x until its first Spine animation ends. It then plays a queued sequence; in instruction
 * mode 1 that sequence ends in a shot that calls GameOver. EnemyDie, called from outside, grades
 * the kill by how long the enemy has been alive, stores the grade in scoreEffect and switches to a
 * death animation, whose end hides the enemy and its button. Callbacks added in OnEnable are
 * removed in OnDisable, and the object's name (Enemy1 to Enemy6) picks which button, thief and
 * controller it touches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Color = UnityEngine.Color;
public class EnemySpin1 : MonoBehaviour {
    #region ini
     SkeletonAnimation EnemyAni;
    /// <summary>
    /// While true, Update moves the enemy along +x. OnEnable sets it; the end of "dichuyen" and
    /// EnemyDie clear it.
    /// </summary>
    bool ban;
    public GameObject NGUI;
    public GameObject gameManager;
    ButtonController buttonCon;
    GameManager GM;
    Vector3 startTransform;
    /// <summary>
    /// Seconds since the last OnEnable, accumulated in Update; EnemyDie turns it into scoreEffect.
    /// </summary>
    float timeEffect;
    public int scoreEffect;
    /// <summary>
    /// Set by EnemyDie so that a "ban" animation starting afterwards does not call GameOver.
    /// </summary>
    private bool die;
    public GameObject[] thief;
    public GameObject[] button;
    private float moveSpeed = 3.6f;
    // The handlers that OnEnable adds, taken off again in OnDisable.
    Spine.AnimationState.StartEndDelegate onEnd, onStart;
    #endregion 
    void Awake () {
        GM = gameManager.GetComponent<GameManager>();
        EnemyAni = GetComponent<SkeletonAnimation>();
        buttonCon = NGUI.GetComponent<ButtonController>();

        if (buttonCon.fixReso) {
            startTransform = new Vector3(-1.84f, gameObject.transform.position.y, -2f);
        }
        else if (buttonCon.fixReso32)
        {
            startTransform = new Vector3(-1.92f, gameObject.transform.position.y, -2f);
        }

    }

    // Use this for initialization
    void Start()
    {
     
    }
    void OnDisable()
    {
        EnemyAni.state.End -= onEnd;
        EnemyAni.state.Start -= onStart;
    }
    #region Button
    void enableButton()
    {
        switch (gameObject.name)
        {
            case "Enemy1":
                button[0].SetActive(true);
                thief[0].SetActive(false);
                break;
            case "Enemy2":
                button[1].SetActive(true);
                thief[1].SetActive(false);
                break;
            case "Enemy3":
                button[2].SetActive(true);
                thief[2].SetActive(false);
                break;
            
        }
    }
    #endregion
    void OnEnable()
    {
        // Resets bones and slots so a reused enemy that was killed before does not begin from its
        // last death pose.
        EnemyAni.skeleton.SetToSetupPose();
        if (GM.instruction==0)
        {
            startTransform = new Vector3(-1.9f, gameObject.transform.position.y, -2f);
        }
        else
        {
            startTransform = new Vector3(-2.1f, gameObject.transform.position.y, -2f);
          
        }
        
        ban = true;
        gameObject.transform.position = startTransform;
        // Shows this enemy's button and hides the thief in the same slot; only the names Enemy1 to
        // Enemy3 are handled, and other names change nothing.
        enableButton();
        timeEffect = 0f;
        die = false;
        int ranStickRun = UnityEngine.Random.Range(0, 2);
        EnemyAni.state.SetAnimation(0, "dichuyen", false);
      
        // Keeping the delegate in onEnd lets OnDisable remove exactly this instance, so
        // re-enabling does not stack handlers. When chet or chet1 ends, SetActive(false) runs
        // OnDisable, which unsubscribes, and disableButton still runs afterwards because the
        // delegate carries on.
        EnemyAni.state.End += onEnd = delegate  (Spine.AnimationState state, int trackIndex)
        {
            if (state.GetCurrent(trackIndex).Animation.Name == "dichuyen")
            {
                ban = false;
                
            }
            if (state.GetCurrent(trackIndex).Animation.Name == "chet")
                {
                gameObject.SetActive(false);
                    disableButton();
                }
            if (state.GetCurrent(trackIndex).Animation.Name == "chet1")
            {
                gameObject.SetActive(false);
                disableButton();
            }
        };
        // Queued behind "dichuyen" with delays. With instruction 0 nothing follows "ngam_ban", so
        // this enemy never reaches "ban" and cannot end the game.
        EnemyAni.state.AddAnimation(0, "ngam_ban", false, 0.2f);
        if (GM.instruction == 1)
        {
            EnemyAni.state.AddAnimation(0, "ban", false, 1.2f);

            // ranStickRun is 0 or 1 because the int Range excludes its upper bound, so each of the
            // two looping taunts has even odds.
            if (ranStickRun == 0)
            {
                EnemyAni.state.AddAnimation(0, "che_gieu_3", true, 1.267f);
            }
            else
            {
                EnemyAni.state.AddAnimation(0, "che_gieu_4", true, 1.267f);
            }
           
        }



        // Fires as each queued animation begins; the start of "ban" is the moment the enemy shoots
        // the player, unless EnemyDie has already set die.
        EnemyAni.state.Start += onStart = delegate (Spine.AnimationState state, int trackIndex)
        {
            switch (state.GetCurrent(trackIndex).Animation.Name)
            {
                case "ban":
                    if (!die)
                    {
                        GameOver();
                    }                 
                    break;
                case "che_gieu_3":
                    buttonCon.soundManger.Laugh1.Play();
                    break;
                case "che_gieu_4":
                    buttonCon.soundManger.Laugh2.Play();
                    break;
            }
           

        };



    }
    #region Button
    void disableButton()
    {
        switch (gameObject.name)
        {
            case "Enemy1":
                button[0].SetActive(false);
                break;
            case "Enemy2":
                button[1].SetActive(false);
                break;
            case "Enemy3":
                button[2].SetActive(false);
                break;
            
        }
    }
    #endregion
  
    /// <summary>
    /// Hides every entry of buttonCon.EnemyAnimation not named enemyName, together with GM.button
    /// at the same index, so both arrays must line up by index and GM.button must be at least as
    /// long.
    /// </summary>
    void DisEnemyAni(String enemyName)
    {
        for (int i = 0; i < buttonCon.EnemyAnimation.Length; i++)
        {
            if (buttonCon.EnemyAnimation[i].name != enemyName)
            {
                buttonCon.EnemyAnimation[i].SetActive(false);
                GM.button[i].SetActive(false);

            }
        }
    }
   
    /// <summary>
    /// Leaves only the shooting enemy visible, then reports the loss to the controller for its
    /// slot. Enemy1 to Enemy3 also call StickFuController.current.Die(1), while Enemy4 to Enemy6 do
    /// not; unknown names get only the hiding.
    /// </summary>
    void GameOver() {

        DisEnemyAni(gameObject.name);
        switch (gameObject.name){
            case "Enemy1":
                StickFuController.current.Die(1);
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController1.current.setGameOver();
                break;
            case "Enemy2":
                StickFuController.current.Die(1);
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController2.current.setGameOver();
                break;
            case "Enemy3":
                StickFuController.current.Die(1);
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController3.current.setGameOver();
                break;
            case "Enemy4":
               
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController4.current.setGameOver();
                break;
            case "Enemy5":
                
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController5.current.setGameOver();
                break;
            case "Enemy6":
               
                buttonCon.soundManger.EnemyPistol.Play();
                EnemyController6.current.setGameOver();
                break;
        }
    }

    public void EnemyDie()
    {
        die = true;
        int ranStickRun = UnityEngine.Random.Range(0, 2);
        // Grades the kill by timeEffect: up to 0.4 s gives 4, up to 0.7 s gives 3, up to 1 s gives
        // 2, and anything longer gives 1. For example, 0.55 s fails the first test and matches the
        // second, so scoreEffect is 3.
        if (timeEffect<=0.4f || timeEffect==0)
        {
            scoreEffect = 4;
        }
        if (timeEffect > 0.4f && timeEffect <= 0.7f)
        {
            scoreEffect = 3;
        }
        if (timeEffect >0.7f && timeEffect<=1f)
        {
            scoreEffect = 2;
        }

        if (timeEffect > 1f)
        {
            scoreEffect = 1;
        }
        ban = false;
        // SetAnimation replaces the track's current and queued entries, so a pending "ban" or
        // taunt is dropped, and the End handler hides the object when either death animation
        // finishes.
        if (ranStickRun==0)
        {
            EnemyAni.state.SetAnimation(0, "chet", false);
        }
        else
        {
            EnemyAni.state.SetAnimation(0, "chet1", false);
        }
       
    }
    IEnumerator destroyAfterDie()
    {
       
        // Deactivates the enemy 0.7 s after the coroutine is started, which runs OnDisable the
        // same way the death-animation path does.
        yield return new WaitForSeconds(.7f);
        gameObject.SetActive(false);

    }
    void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
      
        // Logs the track, its current entry, and the event together with its Int value.
        Debug.Log(trackIndex + " " + state.GetCurrent(trackIndex) + ": event " + e + ", " + e.Int);
    }
   

    // Update is called once per frame
    void Update()
    {
        timeEffect += Time.deltaTime;
        if (ban == true)
        {
            // Moves moveSpeed (3.6) units per second along local x; smoothDeltaTime softens
            // frame-time spikes.
            transform.Translate(moveSpeed * Time.smoothDeltaTime, 0, 0);
        }
        else
        {
            transform.Translate(0, 0, 0);
        }
    }

    IEnumerator DontMove()
    {
        // Clears ban one second after the coroutine starts, stopping movement whatever the
        // animation state.
        yield return new WaitForSeconds(1f);

        ban = false;

    }
}
