/*
 * Scrolls a background only while the player is in game, either by sliding its material's texture
 * offset or by recycling a row of sprites. In position mode, a sprite that leaves the view on the
 * left is moved past the rightmost sprite. Its items, obstacles and meteorites are cleared, and
 * one random layout is spawned through the controllers found on the sprite or its children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ParallaxManager : MonoBehaviour
{
	public enum TypeOfParallax
	{
		None,
		OffsetParallax,
		PositionParallax
	}

	[Header("Common Proprieties")]
	[SerializeField] private TypeOfParallax 	typeParallax;
	[SerializeField] private float 				scrollSpeed;

	[Header("Offset Proprieties")]
	private Vector2 							savedOffset;

	[Header("Position Proprieties")]
	[SerializeField] private float 				speedParallax;
	[SerializeField] private List<SpriteRenderer> sprites 	= new List<SpriteRenderer>();
	private float 								heightCamera;
	private float 								widthCamera;

	private string[] itemsVector 				= new string[]{"lansaren", "ship", "quad", "wave", "star", "line", "cat", "hola"};
	private string[] itemsVectorWithObstacles 	= new string[]{"one", "two", "three", "four"};

	public TypeOfParallax TypeParallax
	{
		get {return typeParallax;}
		set { typeParallax = value; }
	}

	public float ScrollSpeed
	{
		get { return scrollSpeed; }
		set
		{
			// Speeds of zero or below fall back to 1.0.
			if (value > 0.0f)
			{
				scrollSpeed 		= value;
			}
			else
			{
				scrollSpeed 		= 1.0f;
			}
		}
	}

	public float SpeedParallax
	{
		get { return speedParallax; }
		set
		{
			if (value > 0.0f)
			{
				speedParallax		= value;
			}
			else
			{
				speedParallax 		= 1.0f;
			}
		}
	}

	void Awake ()
	{
		if (TypeParallax == TypeOfParallax.OffsetParallax)
		{
			// sharedMaterial is edited, so every renderer using this material scrolls together.
			// The offset starts at zero and only x moves.
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", Vector2.zero);
			savedOffset												= GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
		}
		else if (TypeParallax == TypeOfParallax.PositionParallax)
		{
			// An orthographic size of 5 and an aspect of 1.6 give a view of 10 by 16 units.
			heightCamera 											= 2f * Camera.main.orthographicSize;
			widthCamera 											= heightCamera * Camera.main.aspect;
		}
	}

	void Start () {}

	void Update ()
	{
		//Parallax stops while the player is not in game
		if (!FindObjectOfType<PlayerController> ().InGamePlayer)
		{
			return;
		}

		if (TypeParallax == TypeOfParallax.OffsetParallax)
		{
			// Repeat keeps x between 0 and 1: at a time of 7.3 and a speed of 0.2 the offset is
			// 0.46.
			float newOffset 															= Mathf.Repeat(Time.time * ScrollSpeed, 1);
			Vector2 offset 																= new Vector2(newOffset, savedOffset.y);

			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
		}
		else if (TypeParallax == TypeOfParallax.PositionParallax)
		{
			foreach (SpriteRenderer sprite in sprites)
			{
				// The sprite is off screen once its right edge passes the view's left edge. With
				// the camera at x 20 and a width of 16, that means a right edge below 12.
				if (sprite.transform.position.x + sprite.bounds.size.x/2 < Camera.main.transform.position.x - (widthCamera / 2.0f))
				{
					SpriteRenderer swap = sprites[0];
					foreach (SpriteRenderer spriteTemp in sprites)
					{
						if (spriteTemp.transform.position.x > swap.transform.position.x)
						{
							swap = spriteTemp;
						}
					}
					// The sprites sit edge to edge: the new centre is the rightmost centre plus
					// half its width plus half this sprite's width.
					sprite.transform.position = new Vector2 (swap.transform.position.x + swap.bounds.size.x / 2.0f + sprite.bounds.size.x / 2.0f, swap.transform.position.y);

					sprite.transform.GetComponentInChildren<ItemsController>().DesactiveItems();
					sprite.transform.GetComponentInChildren<ObstaclesController>().DesativeObstacles ();
					sprite.transform.GetComponentInChildren<MeteoriteController>().DesativeObstacles ();

					// Integer Random.Range excludes its maximum, so layoutKind is 0, 1 or 2: items
					// only, obstacles with an item shape from the second list, or meteorites
					// alone.
					int layoutKind = UnityEngine.Random.Range (0, 3);
					int itemsLayoutIndex = UnityEngine.Random.Range (0, itemsVector.Length);
					int obstaclesLayoutIndex = UnityEngine.Random.Range (0, itemsVectorWithObstacles.Length);

					if (layoutKind == 0)
					{
						sprite.transform.GetComponentInChildren<ItemsController>().ActiveItems (itemsVector [itemsLayoutIndex]);
					}
					else if (layoutKind == 1)
					{
						sprite.transform.GetComponentInChildren<ObstaclesController>().ActiveObstacles ();
						sprite.transform.GetComponentInChildren<ItemsController>().ActiveItems (itemsVectorWithObstacles [obstaclesLayoutIndex]);
					}
					else
					{
						sprite.transform.GetComponentInChildren<MeteoriteController> ().ActiveObstacles ();
					}
				}
			}
		}
	}
}
