/*
 * Tracks a single-pointer mouse or touch drag in screen coordinates while the game is running and
 * no balls are in play. Other code reads its distance, direction and upward-drag checks.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour
{
    public static DragHandler instance;

    public bool isDragging = false;
    public Vector2 startTouchPoint;
    public Vector2 currentTouchPoint;
    public Vector2 lastFrameTouchPoint;

    [SerializeField]
    private Transform BallPointer;

    void Awake()
    {
        instance = this;
        // Only one touch is tracked, so mouse-button input can represent it.
        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (GameManager.instance.gameState == GameManager.GameState.game){
			// Drags are read only while BallsContainer has no children; while it has any, dragging
			// is forced off.
			if (BallsContainer.instance.transform.childCount == 0) {
				HandleInput();
			}
			else {
				isDragging = false;
			}
       
        }
    }

    void HandleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            // The drag origin is the ball pointer's screen position, not where the finger went
            // down.
            startTouchPoint = Camera.main.WorldToScreenPoint(BallPointer.position);
            currentTouchPoint = Input.mousePosition;
            lastFrameTouchPoint = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            startTouchPoint = Vector3.zero;
        }

        if (isDragging)
        {

            lastFrameTouchPoint = currentTouchPoint;
            currentTouchPoint =    Input.mousePosition;
        }
        else
        {
            currentTouchPoint = Vector3.zero;
            lastFrameTouchPoint = currentTouchPoint;
        }

   }
    public float DistanceBetweenStartTouchPointAndCurrentTouchPoint()
    {
        return Vector2.Distance(startTouchPoint, currentTouchPoint);
    }
    public float DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis()
    {
        // Positive when the pointer moved left since the last frame; moving from x 300 to 280
        // gives 20.
        return lastFrameTouchPoint.x - currentTouchPoint.x;
    }

    public Vector3 AngleOfPointer()
    {
        return  currentTouchPoint;
    }

    public bool isDraggingDown()
    {
        // be sure at least one unit is dragged
        if (startTouchPoint.y +50> currentTouchPoint.y)
        {
            return false;
        }
        return true;
    }

}
