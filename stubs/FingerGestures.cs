// A replacement for the FingerGestures input kit: a component in the scene that raises the finger events
// from the stand-in Input's mouse button 0 (finger 0): down, drag with position and delta, stationary with
// the time held still, and up with the time held down.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerStationaryEventHandler OnFingerStationary;

	bool m_bDown;
	Vector2 m_vecLast;
	float m_fDownTime;
	float m_fStillSince;

	void Update()
	{
		bool bDown = Input.GetMouseButton(0);
		Vector2 pos = Input.mousePosition;
		if (bDown && !m_bDown)
		{
			m_fDownTime = m_fStillSince = Time.time;
			m_vecLast = pos;
			if (OnFingerDown != null) OnFingerDown(0, pos);
		}
		else if (bDown)
		{
			if (pos != m_vecLast)
			{
				Vector2 delta = pos - m_vecLast;
				m_vecLast = pos;
				m_fStillSince = Time.time;
				if (OnFingerDragMove != null) OnFingerDragMove(0, pos, delta);
			}
			else if (OnFingerStationary != null) OnFingerStationary(0, pos, Time.time - m_fStillSince);
		}
		else if (m_bDown && OnFingerUp != null) OnFingerUp(0, pos, Time.time - m_fDownTime);
		m_bDown = bDown;
	}
}
