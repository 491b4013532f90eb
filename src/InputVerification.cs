using System;
using UnityEngine;

/**
 * Script to check the correctness of inputs.
 * Originate from the MotionPong game mode where we have to check if the player used
 * the "correct" number of fingers and the "correct" angle to slide on screen the cube.
 * Define the desired number of fingers, the slide
 * angle and the percentage of slide you want to have. When all that is correct you
 * can call a function previously specified.
 */
class InputVerification : MonoBehaviour
{
    /*
     *  ===========================================
     *        Public
     *  ===========================================
     */
    public enum WayOfTouch
    {
        LEFT2R,     // For a sliding from left to right
        TOP2B,      // For a sliding from top to bottom
        RIGHT2L,    // For a sliding from right to left
        BOTTOM2T    // A sliding from bottom to top
    }

    public int nbMinTouch = 1;           // Minimum of fingers that will be used for playing
    public int nbMaxTouch = 2;           // Maximum of fingers that will be used for playing
    [Range(0, 100)]
    public float percentageOfScreen = 50;               // Percentage of screen the player have to slide to pass
    [Range(0, 100)]
	public float percentageOfScreenTransversalAxis = 10;   // Percentage of maximum screen without swiping on smooth gesture
    public float sensibilityMargeMin = 2f;
    public float sensibilityMargeMax = 7f;
    public string msgToSendWhenOkay = string.Empty;
    public string msgToSendWhenError = string.Empty;
    public float coldownBefor2Results = 2f;

    /*
     *  ===========================================
     *        Private and Internal
     *  ===========================================
     */
    private int mNbActualMinTouch;     // Desired minimum fingers for the actual waiting move
    private WayOfTouch mWayOfTouch;                 // Way of touch

	
    private Vector2 mStartPointTouch = new Vector2(-1f,-1f);   // Start position where were touched the screen
    private Vector2 mLastPointTouch = new Vector2(-1f, -1f);   // Last point touched on screen
    private Vector2 mNewPointTouch = new Vector2(-1f, -1f);    // Position of the last managed touch

    private bool mStartMouvement = false;           // True if actually in a touch movement
    private bool mIsTouchInGoodWay = true;          // True if it was the good way of touch
    private float mOldTransversalAxis;              // Store the last value of transversal axis movement

    private float mColdownBefor2Results = 0f;       // There is a coldown between 2 results a player can't spam the screen

    private bool mIsActive = false;                 // True while the verification is running

    internal int RequiredTouchCount                 // Actual number of finger a player have to use for his swipe
    {
        get { return mNbActualMinTouch; }
    }

    internal WayOfTouch CurrentWay                  // Way of swipe actually expecting
    {
        get { return mWayOfTouch; }
    }

    // Set a new swipe forced to be more finger than unfinger
    internal void Activate()
    {
        // Set a new request for moving
        mNbActualMinTouch = UnityEngine.Random.Range(nbMinTouch, (nbMaxTouch + 1));

        // Set a new direction for correction
        int vNbWayOfTouch = Enum.GetValues(typeof(WayOfTouch)).Length;
        mWayOfTouch = (WayOfTouch)UnityEngine.Random.Range(0, vNbWayOfTouch);

        ResetScript();
        mIsActive = true;
        enabled = true;
    }

    internal void Deactivate()
    {
        mIsActive = false;
        enabled = false;
    }

    //
    // Treat if there is a new swipe in progress
    //
    void Update()
    {
        // Correctness calculation
        if (!mIsActive)
            return;

        if (mColdownBefor2Results > 0)
        {
            mColdownBefor2Results = mColdownBefor2Results - Time.deltaTime < 0 ? 0 : mColdownBefor2Results - Time.deltaTime;
            return;
        }
        else
        {
            // Compare number of fingers between what it has been expected
            if (Input.touchCount == mNbActualMinTouch)
            {
                if (!mStartMouvement)
                {
                    mStartPointTouch = CalculateAverageTouchPoint();

                    mLastPointTouch = mStartPointTouch;

                    mStartMouvement = true;
                }
                else
                {
                    mNewPointTouch = CalculateAverageTouchPoint();

                    Vector2 dir = new Vector2(-1, -1);
                    dir.x = mNewPointTouch.x - mLastPointTouch.x;
                    dir.y = mNewPointTouch.y - mLastPointTouch.y;

                    mOldTransversalAxis = GetTransversalAxisValue(dir, mWayOfTouch);

                    if (mIsTouchInGoodWay)
                        mIsTouchInGoodWay = IsGoodGesture(dir, mWayOfTouch, mOldTransversalAxis);

                    // Calculate the pixel Difference between our new Point and the starting point.
                    float vDifference = CalculatePixelDifference(mStartPointTouch, mNewPointTouch, mWayOfTouch);

                    
                    if (vDifference >= 0 && mIsTouchInGoodWay)
                    {
                        SendMessageUpwards(msgToSendWhenOkay);
                        ResetScript();
                        mColdownBefor2Results = coldownBefor2Results;
                    }
                        

                    mLastPointTouch = mNewPointTouch;
                }
            }
            else
            {
                if (mStartMouvement)
                {
                    SendMessageUpwards(msgToSendWhenError);
                    mColdownBefor2Results = coldownBefor2Results;
                }
                    

                mStartMouvement = false;
                mIsTouchInGoodWay = true;
            }
        }
    }

    /*
     *  ===========================================
     *      Private
     *  ===========================================
     */
    private void ResetScript()
    {
        mStartPointTouch = new Vector2(-1f, -1f);
        mStartMouvement = false;
        mOldTransversalAxis = 0;
        mIsTouchInGoodWay = true;
        mColdownBefor2Results = 0f;
    }
    //
    // Calculation the number of pixel between the initial point and the new point at the way desired
    // pos( (p1(startPointTouch) - p2(newPoint) ) * way - ( screenWidth * percentageOfScreen) )
    //
    private float CalculatePixelDifference(Vector2 a_startTouch, Vector2 a_actualTouch, WayOfTouch a_way)
    {
        float vDifference = -1f;
        float vSizeScreenFactor = -1f;

        if (a_way == WayOfTouch.BOTTOM2T)
        {
            vDifference = a_actualTouch.y - a_startTouch.y;
            vSizeScreenFactor = (percentageOfScreen / 100) * Screen.height;
        }
        else if (a_way == WayOfTouch.TOP2B)
        {
            vDifference = a_startTouch.y - a_actualTouch.y;
            vSizeScreenFactor = (percentageOfScreen / 100) * Screen.height;
        }
        else if (a_way == WayOfTouch.LEFT2R)
        {
            vDifference = a_actualTouch.x - a_startTouch.x;
            vSizeScreenFactor = (percentageOfScreen / 100) * Screen.width;
        }
        else if (a_way == WayOfTouch.RIGHT2L)
        {
            vDifference = a_startTouch.x - a_actualTouch.x;
            vSizeScreenFactor = (percentageOfScreen / 100) * Screen.width;
        }

        return vDifference - vSizeScreenFactor;
    }

    //
    // Calculate the average position when multiple touch on screen
    //
    private Vector2 CalculateAverageTouchPoint ()
    {
        Vector2 vMiddleScreen = new Vector2(-1f, -1f);

        foreach (Touch touch in Input.touches)
        {
            if (vMiddleScreen.x == -1f && vMiddleScreen.y == -1f)
                vMiddleScreen = touch.position;
            else
            {
                vMiddleScreen.x += touch.position.x;
                vMiddleScreen.y += touch.position.y;
            }
        }
        if (Input.touches.Length > 1)
        {
            vMiddleScreen.x /= Input.touches.Length;
            vMiddleScreen.y /= Input.touches.Length;
        }
        return vMiddleScreen;
    }

    //
    // Return true if the current touch is correct regarding direction and habit gesture
    // gesture is guessed by verification of tranversal axis swiping
    //
    private bool IsGoodGesture(Vector2 a_dir, WayOfTouch a_way, float a_valueTransversalAxis)
    {
		if (!IsInGoodWay(a_dir, a_way))
			return false;

		float vMaxWidthOfGesture = 2f;
        bool bResult = true;
		if (a_way == WayOfTouch.BOTTOM2T || a_way == WayOfTouch.TOP2B)
			vMaxWidthOfGesture = (percentageOfScreenTransversalAxis/100) * Screen.height;
		else if (a_way == WayOfTouch.LEFT2R || a_way == WayOfTouch.RIGHT2L)
			vMaxWidthOfGesture = (percentageOfScreenTransversalAxis/100) * Screen.width;
		
		if (a_valueTransversalAxis > vMaxWidthOfGesture)
			bResult = false;
		
        return bResult;
    }

    //
    // Return true if the direction vector is the one exepected (if gesture is vertical then it must be a vertical
    // vector and not an horizontal one for example. Return false otherwize
    //
    private bool IsInGoodWay(Vector2 a_dir, WayOfTouch a_way)
    {
        bool vResult = true;
        if (a_way == WayOfTouch.BOTTOM2T)
        {
            if (a_dir.y < 0)
                vResult = false;
        }
        if (a_way == WayOfTouch.TOP2B)
        {
            if (a_dir.y > 0)
                vResult = false;
        }
        if (a_way == WayOfTouch.LEFT2R)
        {
            if (a_dir.x < 0)
                vResult = false;
        }
        if (a_way == WayOfTouch.RIGHT2L)
        {
            if (a_dir.x > 0)
                vResult = false;
        }

        return vResult;
    }

    //
    // Return the absolut value of the transversal axis - Example with left to right it is the vertical axis
    //
    private float GetTransversalAxisValue(Vector2 a_dir, WayOfTouch a_way)
    {
        float vResult = 0;
        if (a_way == WayOfTouch.BOTTOM2T || a_way == WayOfTouch.TOP2B)
            vResult = Mathf.Abs(a_dir.x);
        else if (a_way == WayOfTouch.LEFT2R || a_way == WayOfTouch.RIGHT2L)
            vResult = Mathf.Abs(a_dir.y);

        return vResult;
    }
}
