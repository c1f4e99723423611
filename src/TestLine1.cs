/*
 * Grows a LineRenderer one vertex at a time each time the object is enabled, moving the effect
 * object to every new vertex. OnEnable works out the step along z (vertical) or x, then starts a
 * coroutine that adds one jittered intermediate vertex per interval and ends at
 * lastVertexPosition.
 */
using UnityEngine;
using System.Collections;

public class TestLine1 : MonoBehaviour {
	
	public GameObject effect;
	public int vertexCount = 17;
	public Vector3 firstVertexPosition = Vector3.forward * 1.3f;
	public Vector3 lastVertexPosition = Vector3.forward * -2.7f;
	public float time = 0.1f;
	
	private Vector3[] vertices; // 토네이도 선 버텍스
	private LineRenderer lineRenderer;
	private float distance;

	public bool isVertical = true; // 선이 세로인지 여부

	void Awake () {
		vertices = new Vector3[vertexCount];
		lineRenderer = GetComponent<LineRenderer>();
	}
	
	void OnEnable () {
		effect.SetActive(false);

		if (isVertical)
		{
			// With the defaults, (-2.7 - 1.3) / 17 ≈ -0.235, so vertex 15 lands near z -2.23
			// before the last vertex jumps to -2.7.
			distance = (lastVertexPosition.z - firstVertexPosition.z) / vertexCount;
		}
		else
		{
			distance = (lastVertexPosition.x - firstVertexPosition.x) / vertexCount;
		}
		
		StartCoroutine(SetLine());
	}
	
	private IEnumerator SetLine()
	{
		effect.SetActive(true);
		effect.transform.position = firstVertexPosition;
		lineRenderer.SetVertexCount(1);
		vertices[0] = firstVertexPosition;
		lineRenderer.SetPosition(0, firstVertexPosition);

		// Only intermediate vertices are placed here; the first and last are set exactly outside
		// the loop.
		for (int i = 1; i < vertexCount - 1; i++)
		{
			lineRenderer.SetVertexCount(i + 1);
			
			if (isVertical)
			{
				vertices[i].z = firstVertexPosition.z + (distance * i);
				vertices[i].x = Random.Range(-0.2f, 0.2f);
			}
			else
			{
				vertices[i].x = firstVertexPosition.x + (distance * i);
				vertices[i].z = Random.Range(-0.2f, 0.2f);
			}
				
			effect.transform.position = vertices[i];
			lineRenderer.SetPosition(i, vertices[i]);

			yield return new WaitForSeconds (time);
		}
		
		effect.transform.position = lastVertexPosition;
		lineRenderer.SetVertexCount(vertexCount);
		vertices[vertexCount - 1] = lastVertexPosition;
		lineRenderer.SetPosition(vertexCount - 1, lastVertexPosition);
	}
}
