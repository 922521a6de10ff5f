/*
 * Player controller for the climber. Awake stores the starting rock and mountain in GameContainer.
 * After a seven-second wait, a coroutine starts the background, mountain and score movers and the
 * spawner, and turns on swipes. Each swipe steps angleNo around four poses and tweens the player
 * and camera rig to them, while each physics step pulls the player along Z toward the current
 * rock. A Stone hit or a Death call stops everything and changes scene after two seconds;
 * ContinueGame restores play and grants four seconds of immunity.
 */
using UnityEngine;
using System.Collections;

public class StickerMan : MonoBehaviour {
    public GameObject gameSpawner;
    public GameObject rock;
    public BackgroundMoving backGround;
    public BackgroundMoving mountain;
    public GameObject camStick;
    public Animator anim;
    public FingerGestures gesture;
    public FollowCamera camFollow;


    public Vector3[] stickerPos;
    public Vector3[] stickerRot;
    public Vector3[] camPos;
    public Vector3[] camRot;
    private int angleNo;

    public GameObject sticker;
    public GameObject gravityPoint;
    private bool isStart = false;
    private bool isDeath = false;
    public BackgroundMoving scoreObj;

    public AudioClip fall;
    public AudioClip hit;
    public AudioClip flick;
    public GameMenu gameMenu;
    private bool immortal = false;

    public GameObject burstEffect;
    public CameraShake camShake;



    void Awake()
    {
        // SimulPhys pulls the player toward this rock; RockSpawner later replaces it with each new
        // rock.
        GameContainer.rock = rock;
        GameContainer.rockMoving = mountain;
    }
	// Use this for initialization
	void Start () {
        angleNo = 0;
        StartCoroutine(StartGame());
	}


    // Check if swipe is left or right.
    void OnSwipe(SwipeGesture gesture)
    {
        if (!isStart)
            return;

        // Only the sign of the horizontal move is used. A swipe with no horizontal move turns
        // nothing but still plays the flick sound.
        Vector2 swipeMove = gesture.Move;

        if (swipeMove.x < 0)
        {
            anim.SetTrigger("JumpLeft");
            TurnLeft();
        }

        if (swipeMove.x > 0)
        {
            anim.SetTrigger("JumpRight");
            TurnRight();
        }


        audio.PlayOneShot(flick);
    }


    IEnumerator StartGame()
    {
        // The same seven seconds after which GameMenu shows its guide.
        yield return new WaitForSeconds(7f);

        backGround.starMoving = true;
        mountain.starMoving = true;
        scoreObj.starMoving = true;
        anim.SetTrigger("climb");
        gameSpawner.SetActive(true);

        isStart = true;
    }

    void SimulPhys()
    {
        // The pull is skipped while time is frozen at scale zero.
        if (Time.timeScale == 0)
        {
            return;
        }
        // The force acts along Z only and is the gap times 50; a rock 0.2 further along Z gives a
        // force of 10.
        this.rigidbody.AddForce(new Vector3(0f, 0, GameContainer.rock.transform.position.z - sticker.transform.position.z) * 50);
    }

	// FixedUpdate is called once per physics step
	void FixedUpdate () {
        if (!isStart)
        {
            return;
        }

        SimulPhys();
	}

    void CustomPhysics()
    {
 
    }


    void TurnLeft()
    {
        // angleNo cycles through 0 to 3, and a left turn from 0 wraps to 3. Each pose array needs
        // at least four entries.
        if (angleNo > 0)
        {
            angleNo--;
        }
        else
        {
            angleNo = 3;
        }
        ChangeAngle();
    }

    void TurnRight()
    {
        // A right turn from 3 wraps back to 0.
        if (angleNo < 3)
        {
            angleNo++;
        }
        else
        {
            angleNo = 0;
        }
        ChangeAngle();
    }


    void ChangeAngle()
    {
        // The player tweens over 0.2 s and the camera rig over 0.1 s, so the camera arrives first.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", stickerPos[angleNo], "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", stickerRot[angleNo], "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(camStick, iTween.Hash("position", camPos[angleNo], "time", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(camStick, iTween.Hash("rotation", camRot[angleNo], "time", 0.1f, "easetype", iTween.EaseType.linear));
    }


    void OnCollisionEnter(Collision coll)
    {
        // While immune, collisions are ignored completely.
        if (immortal)
            return;


        // isDeath stops the game-over sequence from running a second time.
        if (!isDeath)
        {
            if (coll.collider.tag == "Stone")
            {
                anim.SetTrigger("Death");

                if (backGround != null)
                {
                    backGround.starMoving = false;
                }

                GameContainer.StopRock();
                scoreObj.starMoving = false;
                gameSpawner.SetActive(false);
                isDeath = true;
                isStart = false;

                audio.PlayOneShot(hit);
                audio.PlayOneShot(fall);
                camShake.Shake();
                gameMenu.GameOver();
                Invoke("ChangeToContinueScene", 2f);
            }
        }
    }

    /// <summary>
    /// Runs the same game-over sequence as a Stone hit, for callers outside collisions.
    /// </summary>
    public void Death()
    {
        if (immortal)
            return;



        if (!isDeath)
        {
            anim.SetTrigger("Death");

            if (backGround != null)
            {
                backGround.starMoving = false;
            }

            GameContainer.StopRock();
            scoreObj.starMoving = false;
            gameSpawner.SetActive(false);
            isDeath = true;
            isStart = false;

            audio.PlayOneShot(hit);
            audio.PlayOneShot(fall);
            camShake.Shake();
            gameMenu.GameOver();
            Invoke("ChangeToContinueScene", 2f); 
        }
    }

    void ChangeToContinueScene()
    {
        // Passes the sum of score and coin count to the next scene.
        kSceneManager.ChangeContinueScene(ScoreCounter.score + ScoreCounter.coin);
    }

    public void ContinueGame()
    {
        // Tweens with zero time snap the player and rig back to the current angle's pose.
        iTween.MoveTo(this.gameObject, stickerPos[angleNo], 0f);
        iTween.MoveTo(camStick, camPos[angleNo], 0f);

        iTween.RotateTo(this.gameObject, stickerRot[angleNo], 0f);
        iTween.RotateTo(camStick, camRot[angleNo], 0f);

        ScoreCounter.UpdateGem();
        anim.SetTrigger("Reset");
        anim.SetTrigger("climb");

        if (backGround != null)
        {
            backGround.starMoving = true;
        }

        GameContainer.ContinueRock();
        scoreObj.starMoving = true;
        gameSpawner.SetActive(true);
        isDeath = false;
        isStart = true;
        gameMenu.GameContinue();
        // Starts four seconds during which collisions are ignored.
        EnableImmortal();
    }


    void DisableImmortal()
    {
        immortal = false;
        burstEffect.SetActive(false);

    }

    public void EnableImmortal()
    {
        burstEffect.SetActive(true);
        immortal = true;
        // Calling it again before this fires queues a second DisableImmortal, so the first one
        // ends immunity early.
        Invoke("DisableImmortal", 4f);
    }
}
