/*
 * Moves a 2D projectile at a constant local velocity while it is enabled and retires it on its
 * first trigger hit. With a particle set, it hides its sprite, collider and shadow, plays the
 * particle for particleTime seconds and then deactivates; without one it deactivates at once.
 * OnEnable restores all of these so the object can be reused.
 */
using UnityEngine;
using System.Collections;

public class MoveBullet2D : MonoBehaviour {

	public Vector2 speed;
	public ParticleSystem particle;
	public GameObject shadow;
	public float particleTime;

	private bool canMove;

	void Update()
	{
		if (canMove)
			transform.Translate(speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (particle != null)
		{
			StartCoroutine ("PlayParticle");
		}
		else
		{
			gameObject.SetActive (false);
		}
	}

	void OnEnable()
	{
		canMove = true;
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<Collider2D> ().enabled = true;
		shadow.SetActive (true);
	}

	void OnDisable()
	{
		canMove = false;

		if (particle != null)
		{
			particle.Stop ();
			particle.Clear ();
		}
	}

	IEnumerator PlayParticle()
	{
		canMove = false;
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<Collider2D> ().enabled = false;
		shadow.SetActive (false);
		particle.Play ();

		yield return new WaitForSeconds (particleTime);

		gameObject.SetActive (false);
	}
}
