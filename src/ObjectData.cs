/*
 * Base for plain wrappers around a GameObject; the constructor caches its SpriteRenderer, Animator
 * and Transform once for subclasses such as Ball.
 */
using UnityEngine;
using TimerSpace;

public class ObjectData
{
	protected GameObject gameObject;
	
	public ObjectData(GameObject obj)
	{
		gameObject = obj;
		renderer = gameObject.GetComponent<SpriteRenderer>();
		animator = gameObject.GetComponent<Animator>();
		transform = gameObject.transform;
	}

	public SpriteRenderer renderer { get; private set; }

	public Animator animator { get; private set; }

	public Transform transform { get; private set; }
}
