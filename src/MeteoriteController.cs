/*
 * Places a fixed set of meteorite obstacles at distinct random spots taken from a list of
 * candidate positions, and hides them again. Start prepares the index array that each
 * ActiveObstacles call reshuffles.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeteoriteController : MonoBehaviour
{
	[SerializeField] private List<GameObject> obstaclesList = new List<GameObject>();
	[SerializeField] private List<Vector3> positionObstacles = new List<Vector3>();
	private int[]				rnd;


	void Start ()
	{
		rnd = new int[positionObstacles.Count];
		for (int i = 0; i < rnd.Length; i++)
		{
			rnd [i] = i;
		}
	}

	void Update () {}

	public void ActiveObstacles ()
	{
		// Fisher-Yates shuffle of the position indices. obstaclesList must not be longer than
		// positionObstacles, or rnd[i] runs past the array.
		for (int t = 0; t < rnd.Length; t++)
		{
			int tmp = rnd[t];
			int r = Random.Range(t, rnd.Length);
			rnd[t] = rnd[r];
			rnd[r] = tmp;
		}

		for (int i = 0; i < obstaclesList.Count; i++)
		{
			obstaclesList [i].SetActive (true);
			obstaclesList[i].transform.localPosition = positionObstacles [rnd[i]];
		}
	}

	public void DesativeObstacles()
	{
		for (int i = 0; i < obstaclesList.Count; i++)
		{
			obstaclesList [i].SetActive (false);
		}
	}
}
