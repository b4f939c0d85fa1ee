/*
 * Turns a touch (or mouse press) into a swipe direction when it is released. Call
 * GetSwipeDirection every frame: it remembers where the press began and answers the direction of
 * the longer axis once the press ends, provided the move reached minSwipeDistance pixels.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	public enum SwipeDirection
	{
		None,
		Up,
		Down,
		Left,
		Right
	}

	public float minSwipeDistance = 50f;

	private Vector2 startPosition;
	private bool pressing;

	public SwipeDirection GetSwipeDirection()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				return Begin(touch.position);
			}
			if (touch.phase == TouchPhase.Ended)
			{
				return End(touch.position);
			}
			return SwipeDirection.None;
		}

		Vector3 mouse = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			return Begin(new Vector2(mouse.x, mouse.y));
		}
		if (Input.GetMouseButtonUp(0))
		{
			return End(new Vector2(mouse.x, mouse.y));
		}
		return SwipeDirection.None;
	}

	private SwipeDirection Begin(Vector2 position)
	{
		startPosition = position;
		pressing = true;
		return SwipeDirection.None;
	}

	private SwipeDirection End(Vector2 position)
	{
		if (!pressing)
		{
			return SwipeDirection.None;
		}
		pressing = false;

		float dx = position.x - startPosition.x;
		float dy = position.y - startPosition.y;
		if (Mathf.Abs(dx) < minSwipeDistance && Mathf.Abs(dy) < minSwipeDistance)
		{
			return SwipeDirection.None;
		}
		if (Mathf.Abs(dx) > Mathf.Abs(dy))
		{
			return dx > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		}
		return dy > 0 ? SwipeDirection.Up : SwipeDirection.Down;
	}
}
