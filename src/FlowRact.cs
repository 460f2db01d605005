/*
 * Moves one ball's Rigidbody2D along the path held by a BallBean. startRun must come after Awake
 * has cached the rigidbody; it places the body and picks straight or circular motion. Each Update
 * reads MainPlay's shared state. On game over a running ball gets gravity and an upward kick and
 * stops following its path. Otherwise circle balls rotate about their centre, and straight balls
 * are steered by setting velocity toward the next waypoint. Any collision before success reports a
 * failure, and the object destroys itself once no camera renders it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlowRact : MonoBehaviour
{
    public float speed =0;
    public int index=0;
    float z = 2.0f;
    float x = 0;
    float y = 0;
    bool isFail =false;
    private bool isCollider =true;

    /// <summary>
    /// Velocity last aimed at a waypoint. It is reapplied every frame so that collisions cannot
    /// change the ball's speed or direction for long.
    /// </summary>
    private Vector2 m_forceHit_last = new Vector2(0, 0);
    private float w = 0;
    /// <summary>
    /// Index in listPaths of the waypoint being approached. It wraps to 0, so the path loops.
    /// </summary>
    private int num = 0;
    private List<Vector3> listPaths;
    private bool isRun = false;
    private BallBean ball;
    private Rigidbody2D mRigidbody;
    private Vector3 posCamera;
    private Vector3 startPosition;
    private Vector3 endPosition;

    /// <summary>
    /// Tolerance in world units that isChangeTarget uses on each axis.
    /// </summary>
    float lerp = 0.1f;
    private Vector3 m_preVelocity = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        posCamera = Camera.main.WorldToViewportPoint(transform.position);
    }

    void Awake()
    {
        mRigidbody = gameObject.GetComponent<Rigidbody2D>();

    }
    /// <summary>
    /// /获得小球相关参数，加载并开始移动
    /// </summary>
    /// <param name="ball"></param>
    public void startRun(BallBean ball)
    {
        // Assigning a Vector3 to a 2D position keeps only x and y, so z has no effect here.
        mRigidbody.position = new Vector3(ball.StartPosition.x, ball.StartPosition.y, z);
        if (ball.ballType == BallBean.BallType.TypeStraight)
        {
            listPaths = ball.ListPosition;
            num = 0;
        }
        else
        {
            // Circle balls keep only their start angle here; CircleRunUpdateRotate reads their
            // speed from the ball each frame.
            w = ((CircleBallBean)ball).Startangle;
        }
        this.speed = ball.Speed;
        this.ball = ball;
        isRun = true;
    }

    /// <summary>
    /// Unity calls this when no camera renders the object any more, for example after the ball
    /// falls at game over.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    void FixedUpdate()
    {
    }
    void Update()
    {
        
        if (MainPlay.GetInstance().IsGameOver())
        {
            // Clearing isRun makes the gravity and kick happen once, rather than on every frame
            // after game over.
            if(isRun)
            {
                mRigidbody.gravityScale = 3f;
                mRigidbody.velocity = new Vector2(0, 7);
                isRun = false;
            }
            
        }
        else
        {
            if (isRun)
            {
                if (ball.ballType == BallBean.BallType.TypeCircle)
                {
                    CircleRunUpdateRotate();
                }
                else
                {
                    //移动方法三：使用刚体碰撞力
                    StraightRunUpdateForce();
                }
            }
        } 
    }
    public void RemoveCollider()
    {
        // The flag keeps Destroy from running on the collider a second time.
        if (isCollider)
        {
            Destroy(GetComponent<Collider2D>());
            isCollider = false;
        }
    }

    /// <summary>
    /// 位移方式（1）
    /// </summary>
    private void StraightRunUpdateMove()
    {
        mRigidbody.MovePosition(Vector3.MoveTowards(mRigidbody.position, listPaths[num], speed * Time.deltaTime));
        if (System.Math.Abs(mRigidbody.position.x - listPaths[num].x) < 0.02 && System.Math.Abs(mRigidbody.position.y - listPaths[num].y) < 0.02)
        {
            num++;
            if (num > listPaths.Count - 1)
            {
                num = 0;
            }
        }
    }
    /// <summary>
    /// 位移方式（2）
    /// </summary>
    private void StraightRunUpdateTransform()
    {
        transform.position = Vector3.MoveTowards(transform.position, listPaths[num], speed * Time.deltaTime);
        if (System.Math.Abs(transform.position.x - listPaths[num].x) < 0.02 && System.Math.Abs(transform.position.y - listPaths[num].y) < 0.02)
        {
            num++;
            if (num > listPaths.Count - 1)
            {
                num = 0;
            }
        }
    }
    /// <summary>
    /// /位移方式（3）
    /// </summary>
    private void StraightRunUpdateForce()
    {

        // The saved velocity is kept while paused, so the ball resumes along the same line when
        // the pause ends.
        if (MainPlay.GetInstance().IsGamePause())
        {
            mRigidbody.velocity = new Vector2(0, 0);
        }
        else
        {
            //每次刷新保持上次的运动速度
            mRigidbody.velocity = m_forceHit_last;

            // At start num is 0, the body sits on listPaths[0] and the velocity is zero, so the
            // first check passes and the ball heads for listPaths[1].
            if (isChangeTarget())
            {
                num++;
                if (num > listPaths.Count - 1)
                {
                    num = 0;
                }
                float distance = Vector3.Distance(listPaths[num], mRigidbody.position);
                // Divides the offset by its length and multiplies by speed. Example: a target 3
                // right and 4 up with speed 5 gives a velocity of (3, 4).
                mRigidbody.velocity = new Vector2(listPaths[num].x - mRigidbody.position.x, listPaths[num].y - mRigidbody.position.y) / distance * speed;
                //保存本次的速度，用于下次刷新的时候保证速度不变
                m_forceHit_last = mRigidbody.velocity;
            }
        }
        
    }
    /// <summary>
    /// 小球是否到达目标点
    ///  由于小球速度不为固定值，碰撞需要时间，用判断坐标相等的方式会有偏差，所以宽一点判断
    /// </summary>
    /// <returns></returns>
    private bool isChangeTarget()
    {

        // On each axis the target counts as reached once the ball is less than lerp short of it or
        // has passed it, judged by the sign of the velocity. A zero velocity on an axis uses the
        // negative-direction test. Example: moving right at x 4.95 toward 5 passes, because 0.05 <
        // 0.1.
        bool reachedX = false;
        bool reachedY = false;
       
        if (mRigidbody.velocity.x > 0)
        {
            if (listPaths[num].x - mRigidbody.position.x < lerp)
            {
        
                reachedX = true;
            }
        }
        else
        {
            if (mRigidbody.position.x - listPaths[num].x < lerp)
            {
                reachedX = true;
            }
        }
        if (mRigidbody.velocity.y > 0)
        {
            if (listPaths[num].y - mRigidbody.position.y < lerp)
            {
                reachedY = true;
            }
        }
        else
        {
            if (mRigidbody.position.y - listPaths[num].y < lerp)
            {
                reachedY = true;
            }
        }
        if (reachedX && reachedY)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 移动方式一
    /// </summary>
    private void CircleRunUpdateMove()
    {
        // Places the body on the circle at w radians and advances w by speed times the frame time.
        CircleBallBean ball = (CircleBallBean)this.ball;
        w += speed * Time.deltaTime;
        x = Mathf.Cos(w) * ball.R + ball.Center.x;
        y = Mathf.Sin(w) * ball.R + ball.Center.y;
        mRigidbody.MovePosition(new Vector3(x, y, z));
    }

    /// <summary>
    /// 移动方式二
    /// </summary>
    private void CircleRunUpdateRotate()
    {
        if (!MainPlay.GetInstance().IsGamePause())
        {
            CircleBallBean ball = (CircleBallBean)this.ball;
            // Turns Speed degrees about the z axis each frame, so the angular rate follows the
            // frame rate. Example: Speed 2 at 60 fps is 120 degrees per second.
            transform.RotateAround(ball.Center, new Vector3(0, 0, 1), ball.Speed);
        }
    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!MainPlay.GetInstance().IsGameSuccess())
        {
            // The hit object's name must parse as an integer, otherwise int.Parse throws. That
            // value times 0.003 goes to MarkGameFail.
            int barId = int.Parse(collision.gameObject.name);
            MainPlay.GetInstance().MarkGameFail(barId*0.003f);
        }

    }

    public void GameOver()
    {
        MainPlay.GetInstance().GameOver();
    }
}
