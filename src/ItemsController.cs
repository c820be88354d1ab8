/*
 * Builds a grid of hidden item objects under a parent once, then shows one pattern of them on
 * request and can hide everything again. Start lays out the grid, ActiveItems reads one code per
 * grid cell from Shapes, and DesactiveItems clears items, power-ups and the battery so the next
 * pattern starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsController : MonoBehaviour
{
	[SerializeField] private GameObject		battery;
	[SerializeField] private GameObject		item;
	[SerializeField] private Transform 		parent;
	[SerializeField] private float 			limitUp;
	[SerializeField] private float 			limitDown;
	[SerializeField] private float 			limitRight;
	[SerializeField] private float 			limitLeft;
	[SerializeField] private float 			increasePosition;
	private int 			countX;
	private int 			countY;
	private Shapes			shapes;
	private List<GameObject>itemsList = new List<GameObject>();

	[SerializeField] private List<GameObject> powersList = new List<GameObject>();


	void Start()
	{
		// Rows run from the top and columns from the left. With vertical limits 2 to -2,
		// horizontal limits -3 to 3 and a step of 1, this makes 4 rows of 6. The items are stored
		// row by row, so index i matches cell i of a shape.
		for (float y = limitUp; y > limitDown; y -= increasePosition)
		{
			for (float x = limitLeft; x < limitRight; x += increasePosition)
			{
				GameObject tempItem 	= Instantiate(item);
				tempItem.transform.parent = parent;
				tempItem.transform.localPosition = new Vector3(x, y, 0);
				tempItem.SetActive(false);
				itemsList.Add(tempItem);
				countX ++;
			}
			countY ++;
		}
	}

	public void ActiveItems(string shape)
	{
		shapes 		= new Shapes();
		// Code 0 shows the item, 2 moves a random power-up onto that cell, 3 moves the single
		// battery there, and any other code hides the item. The shape must not be longer than
		// itemsList.
		for (int i = 0; i < shapes.GetShapes(shape).Length; i++)
		{
			if(shapes.GetShapes(shape)[i] == 0)
			{
				itemsList[i].SetActive(true);
			}
			else if (shapes.GetShapes(shape)[i] == 2)
			{
				int n = Random.Range(0, powersList.Count);
				powersList[n].SetActive(true);
				powersList[n].transform.position = itemsList[i].transform.position;
			}
			else if (shapes.GetShapes(shape)[i] == 3)
			{
				battery.SetActive(true);
				battery.transform.position = itemsList[i].transform.position;
			}
			else
			{
				itemsList[i].SetActive(false);
			}
		}
	}

	public void DesactiveItems()
	{
		for (int i = 0; i < itemsList.Count; i++)
		{
			itemsList[i].SetActive(false);
		}

		for (int j = 0; j < powersList.Count; j++)
		{
			powersList[j].SetActive(false);
		}

		battery.SetActive (false);
	}
}
