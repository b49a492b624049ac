/*
 * Each frame, moves this object to positionA, turns its local z axis toward positionB or the
 * mouse, and sets its z scale to that distance so it stretches across the gap.
 */
using UnityEngine;

public class LineConnector : MonoBehaviour {

	[SerializeField]
	private Transform positionA;
	[SerializeField]
	private Transform positionB;
	private Transform _transform;
	/// <summary>
	/// When true, Update aims at the mouse cursor and never reads positionB.
	/// </summary>
	private bool _endIsMouse = false;

	private void Awake()
	{
		_transform = GetComponent<Transform>();
	}

	public void SetEndIsMouse(bool pValue)
	{
		_endIsMouse = pValue;
	}

	public void SetPositionA(Transform pTransform)
	{
		positionA = pTransform;
	}

	public void SetPositionB(Transform pTransform)
	{
		positionB = pTransform;
	}

	private void Update() {
		_transform.position = positionA.position;

		Vector3 point = Vector3.zero;
		if (_endIsMouse)
		{
			point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			point.z = _transform.position.z;
		} else
		{
			point = positionB.position;
		}

		// The target takes this object's own z, so LookAt turns it only within its x-y plane.
		Vector3 newPoint = new Vector3 (point.x, point.y, transform.position.z);

		transform.LookAt(newPoint);
		float distanza = Vector3.Distance (_transform.position, point);
		// Only the z scale changes; a target 3 units away gives a z scale of 3.
		_transform.localScale = new Vector3 (_transform.localScale.x, _transform.localScale.y, distanza);
	}
}
