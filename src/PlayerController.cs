/*
 * Controls one ball from press to removal. The player drags it sideways within x of -3 to 3, and
 * raising the pointer 50 pixels above the press starts a throw. On release the ball gets a force
 * built from the swipe, with its height set by the pointer's screen band. Each throw asks
 * SpwanController for the next ball and, in Sudden scenes within certain score ranges, adds a
 * brief random wind. Trigger hits then score or charge a miss according to the mode named by the
 * active scene, updating shared state on GamePlayController.instance and GameController.instance;
 * landing on a surface or hitting an obstacle removes the ball.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 force;

    private float previousX;
    private float BallInitY;
    public float InitialMousePosY;
    /// <summary>
    /// Scales the throw vector into the force passed to AddForce.
    /// </summary>
    private float factor = 180f;
    /// <summary>
    /// ThrowStarted is set once the drag rises past InitialMousePosY and stops further dragging;
    /// isThrown below prevents a second throw.
    /// </summary>
    public bool ThrowStarted;
    public bool touched;

    /// <summary>
    /// isPoint marks that the ball scored or left a Surface; when the ball later reaches a
    /// BallDestroyer trigger, this flag selects the reset-lights path over the miss path.
    /// </summary>
    public bool isPoint;
    public bool scoreOnce = true;

    private Vector3 offset;
    private Vector3 touchStart;

    [SerializeField]
    private AnimationClip ballAnimationClip;

    /// <summary>
    /// These three flags record the pointer's screen-height band. At most one is true, and once one
    /// is set, some band always stays selected.
    /// </summary>
    private bool isOne;
    private bool isTwo;
    private bool isThree;
    private bool isThrown;
    // Use this for initialization
    void Start()
    {

        // Copies the saved high score into GamePlayController when this ball starts.
        GamePlayController.instance.highScore = GameController.instance.GetHighScore();

        // After a mission is complete, BallInitY is not recorded and the Animator is not turned
        // off.
        if (!GamePlayController.instance.isMissionComplete)
        {
            BallInitY = transform.position.y;
            StartCoroutine(WaitForStopBallStartAnimation());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Bands use pointer pixels: above 100 and below 300 is band one, above 300 and below 1200
        // is band two, above 1200 is band three. At exactly 300 or 1200, or at 100 and below, no
        // branch runs and the previous band stays. The thresholds are not scaled to screen size,
        // so the same swipe height can land in different bands on different resolutions.
        if (Input.mousePosition.y > 100)
        {
            if (Input.mousePosition.y < 300)
            {
                isOne = true;
                isTwo = false;
                isThree = false;
            }
        }
        if (Input.mousePosition.y > 300)
        {
            if (Input.mousePosition.y < 1200)
            {
                isTwo = true;
                isOne = false;
                isThree = false;
            }
        }
        if (Input.mousePosition.y > 1200)
        {
            isThree = true;
            isOne = false;
            isTwo = false;
        }

    }

    private void OnMouseDown()
    {
        // screenPoint keeps the ball's screen depth for later drag conversions. InitialMousePosY
        // is set 50 pixels above the press; that is how far the pointer must rise before the throw
        // starts. Presses are ignored while paused, stopped or after mission complete.
        if (!GamePlayController.instance.isPause && !GamePlayController.instance.isStop && !GamePlayController.instance.isMissionComplete)
        {
            screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
            touched = true;
            InitialMousePosY = Input.mousePosition.y + 50f;
        }
    }

    private void OnMouseDrag()
    {
        if (!ThrowStarted && !GamePlayController.instance.isPause && !GamePlayController.instance.isStop && !GamePlayController.instance.isMissionComplete)
        {
            // Converts the pointer x to world space at the ball's depth; y is then put back to the
            // ball's height, so dragging moves the ball sideways.
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, transform.position.y, screenPoint.z);
            Vector3 curPos = Camera.main.ScreenToWorldPoint(curScreenPoint);
            curPos.y = transform.position.y;
            transform.position = curPos;

            // Clamps x to [-3, 3] world units; for example, a drag to x = 4.2 leaves the ball at
            // 3.
            if (transform.position.x < -3f)
            {
                transform.position = new Vector3(-3f, transform.position.y, transform.position.z);
            }

            if (transform.position.x > 3f)
            {
                transform.position = new Vector3(3f, transform.position.y, transform.position.z);
            }

            // Rotates 4 degrees about z per drag event, in the direction of motion; with no x
            // change there is no turn.
            if (transform.position.x < previousX)
            {
                transform.Rotate(0, 0, 4); //Backspin
            }
            else if (transform.position.x > previousX)
            {
                transform.Rotate(0, 0, -4); //Topspin
            }

            // previousX is updated after clamping, so the next comparison starts from the clamped
            // position.
            previousX = transform.position.x;

            // Once the pointer is more than 50 px above the press, the throw begins and touchStart
            // records where the swipe starts. Because ThrowStarted gates this whole block, that
            // first position is kept and the ball stops following the pointer.
            if (Input.mousePosition.y > InitialMousePosY)
            {
                ThrowStarted = true;
                touched = true;
                touchStart = Input.mousePosition;
            }
        }
    }

    private void OnMouseUp()
    {
        // A release before ThrowStarted does nothing, so the ball can be dragged again; isThrown
        // blocks a second throw from the same ball.
        if (ThrowStarted && !isThrown && !GamePlayController.instance.isPause && !GamePlayController.instance.isStop)
        {
            ThrowBall();
        }
    }

    private void ThrowBall()
    {
        if (!GamePlayController.instance.isPause && !GamePlayController.instance.isMissionComplete)
        {

            isThrown = true;
            SoundController.instance.ballThrow.Play();

            // Both ends of the swipe are converted at the ball's distance from the camera along z,
            // so force is a world-space vector at the ball's depth.
            endPos = Input.mousePosition;
            endPos.z = transform.position.z - Camera.main.transform.position.z;
            startPos = Camera.main.ScreenToWorldPoint(new Vector3(touchStart.x, touchStart.y, endPos.z));
            endPos = Camera.main.ScreenToWorldPoint(endPos);
            // The force is the swipe from where the throw started to the release point. z is
            // overwritten next, and y too once a band flag is set.
            force = endPos - startPos;
            // Every throw gets the same forward part: 4 × 180 = 720.
            force.z = 4f;

            // If no band flag has been set, y keeps the swipe's world height.
            if (isOne)
            {
                // Band values are 0.1, 2.4 and 2.8. For example, a release in band two with a
                // swipe x of 0.5 gives force (0.5, 2.4, 4), which is applied as (90, 432, 720).
                force.y = 0.1f;
            }
            else if (isTwo)
            {
                force.y = 2.4f;
            }
            else if (isThree)
            {
                force.y = 2.8f;
            }

            // AddForce in its default mode acts over one physics step, so the resulting speed also
            // depends on the Rigidbody's mass.
            GetComponent<Rigidbody>().AddForce(force * factor);

            // && binds tighter than ||, so this tests four open ranges: score strictly between 50
            // and 60, 90 and 120, 140 and 160, or 180 and 200. For example, 55 qualifies and 60
            // does not.
            if (GamePlayController.instance.score > 50 && GamePlayController.instance.score < 60 || GamePlayController.instance.score > 90 && GamePlayController.instance.score < 120 || GamePlayController.instance.score > 140 && GamePlayController.instance.score < 160 || GamePlayController.instance.score > 180 && GamePlayController.instance.score < 200)
            {
                // Wind applies only in Sudden scenes; in a listed range outside them, nothing here
                // changes the storm effect.
                if (SceneManager.GetActiveScene().name.Equals("WorldOneSudden") || SceneManager.GetActiveScene().name.Equals("WorldTwoSudden") || SceneManager.GetActiveScene().name.Equals("WorldThreeSudden") || SceneManager.GetActiveScene().name.Equals("WorldFourSudden") || SceneManager.GetActiveScene().name.Equals("WorldFiveSudden") || SceneManager.GetActiveScene().name.Equals("WorldSixSudden"))
                {
                    GamePlayController.instance.stromParticle.SetActive(true);
                    // Each component of the random push is drawn from [-4, 4] and applied in the
                    // ball's local frame by ConstantForce until WaitForWindEffect zeroes it 0.2 s
                    // later.
                    gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 4f), Random.Range(-4f, 4f));
                    StartCoroutine(WaitForWindEffect());
                }
            }
            else
            {
                // Outside the ranges the storm effect is hidden, and the force is zeroed again the
                // same way.
                GamePlayController.instance.stromParticle.SetActive(false);
                StartCoroutine(WaitForWindEffect());
            }

            // The next ball is spawned at throw time, not when this one lands or is destroyed.
            SpwanController.instance.CreateBall();
        }
    }

    private void OnCollisionExit(Collision target)
    {
        // Leaving a Surface collider sets isPoint, so a ball that has bounced off a surface is not
        // charged a miss at the BallDestroyer.
        if (target.gameObject.CompareTag("Surface"))
        {
            isPoint = true;
        }
    }


    private void OnCollisionEnter(Collision target)
    {
        // Landing on a surface clears the color flag, starts the header color animation and
        // removes this ball 1 s later.
        if (target.gameObject.CompareTag("Surface"))
        {
            GamePlayController.instance.isColorChange = false;//header light animation false
            GamePlayController.instance.StartAnimatedColorOfObject();
            StartCoroutine(WaitForStopBallDestroy(gameObject));
        }

        // Hitting an obstacle destroys both objects at once, and the explosion effect lasts 1 s.
        // Because the ball is gone, any pending wind or destroy coroutine on it stops.
        if (target.gameObject.CompareTag("Obstacle"))
        {
            SoundController.instance.explosion.Play();
            GameObject explosionParticle = Instantiate(GamePlayController.instance.obstacleParticle, gameObject.transform.position, Quaternion.identity);
            Destroy(explosionParticle, 1);
            Destroy(target.gameObject);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider target)
    {
        // The active scene name selects the rules. The Sudden, Time and Challange blocks share the
        // basket handling but differ on misses, and a scene outside these eighteen names skips
        // every block.
        if (SceneManager.GetActiveScene().name.Equals("WorldOneSudden") || SceneManager.GetActiveScene().name.Equals("WorldTwoSudden") || SceneManager.GetActiveScene().name.Equals("WorldThreeSudden") || SceneManager.GetActiveScene().name.Equals("WorldFourSudden") || SceneManager.GetActiveScene().name.Equals("WorldFiveSudden") || SceneManager.GetActiveScene().name.Equals("WorldSixSudden"))
        {
            if (target.CompareTag("ScoreCounter"))
            {
                isPoint = true;
                SoundController.instance.inHoop.Play();
                GamePlayController.instance.isColorChange = true;
                GamePlayController.instance.HeaderBorder.SetActive(true);
                GamePlayController.instance.headerLight.SetActive(true);
                GamePlayController.instance.hoopAnimation.Play("HoopBounce");
                // Score grows by the current multiplier, and the multiplier then rises by one.
                // Consecutive baskets from multiplier 1 therefore add 1, 2, 3: three in a row take
                // the score from 0 to 6.
                GamePlayController.instance.score += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.dummyScore += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.scoreText.text = "" + GamePlayController.instance.score;
                GameObject plusOneText = Instantiate(GamePlayController.instance.plusOneFloatigText, gameObject.transform.position, Quaternion.identity);
                Destroy(plusOneText, .5f);
                GamePlayController.instance.scoreMultiplier += 1;
                GamePlayController.instance.scoreMultiplierText.text = "" + GamePlayController.instance.scoreMultiplier;
                // dummyScore counts points toward coins. At 5 or more, one coin is added to the
                // saved total and the counter restarts at 0, dropping any excess; for example, 4 +
                // 3 = 7 earns one coin and carries nothing over.
                if (GamePlayController.instance.dummyScore >= 5)
                {
                    GamePlayController.instance.playCoin = GameController.instance.GetPlayCoin();
                    GamePlayController.instance.playCoin = GamePlayController.instance.playCoin + 1;
                    GameController.instance.SetPlayCoin(GamePlayController.instance.playCoin);
                    GamePlayController.instance.dummyScore = 0;
                }
            }
            else if (target.CompareTag("BallDestroyer"))
            {
                // A miss resets the multiplier to 1 and the hoop's ballCount, and in Sudden it
                // also costs a life. The game-over panel opens when lives reach exactly 0.
                if (!isPoint)
                {
                    HoopController.instance.ballCount = 0;
                    GameController.instance.NumberOfLife -= 1;
                    GamePlayController.instance.scoreMultiplier = 1;
                    GamePlayController.instance.scoreMultiplierText.text = "1";
                    GamePlayController.instance.lifeText.text = "" + GameController.instance.NumberOfLife;

                    if (GameController.instance.NumberOfLife == 0)
                    {
                        GamePlayController.instance.GameOverPanel();
                    }
                }
                else
                {
                    // After a scored ball, reaching the destroyer turns the hoop and header
                    // effects back off.
                    GamePlayController.instance.hoopAnimation.Play("HoopIdle");
                    GamePlayController.instance.HeaderBorder.SetActive(false);//header light animation false
                    GamePlayController.instance.headerLight.SetActive(false);
                }
            }
        }
        if (SceneManager.GetActiveScene().name.Equals("WorldOneTime") || SceneManager.GetActiveScene().name.Equals("WorldTwoTime") || SceneManager.GetActiveScene().name.Equals("WorldThreeTime") || SceneManager.GetActiveScene().name.Equals("WorldFourTime") || SceneManager.GetActiveScene().name.Equals("WorldFiveTime") || SceneManager.GetActiveScene().name.Equals("WorldSixTime"))
        {
            // Time mode scores like Sudden, but a miss only resets the multiplier and ballCount
            // and never costs a life.
            if (target.CompareTag("ScoreCounter"))
            {
                isPoint = true;
                SoundController.instance.inHoop.Play();
                GamePlayController.instance.isColorChange = true;
                GamePlayController.instance.HeaderBorder.SetActive(true);
                GamePlayController.instance.headerLight.SetActive(true);
                GamePlayController.instance.hoopAnimation.Play("HoopBounce");
                GamePlayController.instance.score += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.dummyScore += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.scoreText.text = "" + GamePlayController.instance.score;
                GameObject plusOneText = Instantiate(GamePlayController.instance.plusOneFloatigText, gameObject.transform.position, Quaternion.identity);
                Destroy(plusOneText, .5f);
                GamePlayController.instance.scoreMultiplier += 1;
                GamePlayController.instance.scoreMultiplierText.text = "" + GamePlayController.instance.scoreMultiplier;
                if (GamePlayController.instance.dummyScore >= 5)
                {
                    GamePlayController.instance.playCoin = GameController.instance.GetPlayCoin();
                    GamePlayController.instance.playCoin = GamePlayController.instance.playCoin + 1;
                    GameController.instance.SetPlayCoin(GamePlayController.instance.playCoin);
                    GamePlayController.instance.dummyScore = 0;
                }
            }
            else if (target.CompareTag("BallDestroyer"))
            {
                if (!isPoint)
                {
                    HoopController.instance.ballCount = 0;
                    GamePlayController.instance.scoreMultiplier = 1;
                    GamePlayController.instance.scoreMultiplierText.text = "1";
                }
                else
                {
                    GamePlayController.instance.hoopAnimation.Play("HoopIdle");
                    GamePlayController.instance.HeaderBorder.SetActive(false);//header light animation false
                    GamePlayController.instance.headerLight.SetActive(false);
                }
            }
        }
        if (SceneManager.GetActiveScene().name.Equals("WorldOneChallange") || SceneManager.GetActiveScene().name.Equals("WorldTwoChallange") || SceneManager.GetActiveScene().name.Equals("WorldThreeChallange") || SceneManager.GetActiveScene().name.Equals("WorldFourChallange") || SceneManager.GetActiveScene().name.Equals("WorldFiveChallange") || SceneManager.GetActiveScene().name.Equals("WorldSixChallange"))
        {
            if (target.CompareTag("ScoreCounter"))
            {
                isPoint = true;
                SoundController.instance.inHoop.Play();
                GamePlayController.instance.isColorChange = true;
                GamePlayController.instance.headerLight.SetActive(true);
                GamePlayController.instance.HeaderBorder.SetActive(true);
                GamePlayController.instance.hoopAnimation.Play("HoopBounce");
                GameObject plusOneText = Instantiate(GamePlayController.instance.plusOneFloatigText, gameObject.transform.position, Quaternion.identity);
                Destroy(plusOneText, .5f);
                GamePlayController.instance.score += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.dummyScore += GamePlayController.instance.scoreMultiplier;
                GamePlayController.instance.scoreText.text = "" + GamePlayController.instance.score;
                // Challange mode also counts TargetScore down by one per basket, whatever the
                // multiplier.
                GameController.instance.TargetScore--;
                GamePlayController.instance.targetScoreText.text = "" + GameController.instance.TargetScore;
                GamePlayController.instance.scoreMultiplier++;
                GamePlayController.instance.scoreMultiplierText.text = "" + GamePlayController.instance.scoreMultiplier;

                // scoreOnce turns false once this run's score passes the saved high score; nothing
                // here saves the new high score.
                if (GamePlayController.instance.score > GameController.instance.GetHighScore())
                {
                    scoreOnce = false;
                }
                // At 0 or below, the counter shows 0 and MissionComplete runs.
                if (GameController.instance.TargetScore <= 0)
                {
                    GamePlayController.instance.targetScoreText.text = "0";
                    GamePlayController.instance.MissionComplete();
                }
                if (GamePlayController.instance.dummyScore >= 5)
                {
                    GamePlayController.instance.playCoin = GameController.instance.GetPlayCoin();
                    GamePlayController.instance.playCoin = GamePlayController.instance.playCoin + 1;
                    GameController.instance.SetPlayCoin(GamePlayController.instance.playCoin);
                    GamePlayController.instance.dummyScore = 0;
                }
            }
            else if (target.CompareTag("BallDestroyer"))
            {
                if (!isPoint)
                {
                    HoopController.instance.ballCount = 0;
                    GamePlayController.instance.scoreMultiplier = 1;
                    GamePlayController.instance.scoreMultiplierText.text = "1";
                }
                else
                {
                    GamePlayController.instance.hoopAnimation.Play("HoopIdle");
                    GamePlayController.instance.HeaderBorder.SetActive(false);//header light animation false
                    GamePlayController.instance.headerLight.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The ball passed in is destroyed 1 s after it lands.
    /// </summary>
    IEnumerator WaitForStopBallDestroy(GameObject ball)
    {
        yield return new WaitForSeconds(1);
        Destroy(ball);
    }

    IEnumerator WaitForStopBallStartAnimation()
    {
        // Waits for the start clip's length, then disables the Animator so it stops writing the
        // transform and dragging and physics take over.
        yield return new WaitForSeconds(ballAnimationClip.length);
        gameObject.GetComponent<Animator>().enabled = false;
    }

    IEnumerator WaitForWindEffect()
    {
        // The wind push lasts 0.2 s after the throw; zeroing it here also covers throws where no
        // wind was set.
        yield return new WaitForSeconds(.2f);
        gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(0, 0, 0);
    }
}
