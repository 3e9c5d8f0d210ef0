/*
 * Moves the object backward along its local axis by speed units each frame, whatever the frame
 * time.
 */
using UnityEngine;


public class csParticleMove : MonoBehaviour
{
	public float speed = 0.1f;


	void Update ()
	{
		transform.Translate(Vector3.back * speed);

    }
}
