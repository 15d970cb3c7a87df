/*
 * Fades and removes a tire mark. After done is set, timer counts down from
 * ControlScript.tireMarkTime; then the mesh's vertex alphas drop every frame, and the object is
 * destroyed once the highest alpha reaches 0.
 */
using System;
using UnityEngine;

public class TireMarkScript : MonoBehaviour
{
	private float alph = 1f;

	[NonSerialized]
	public bool done;
	
	private float timer;
	
	private Color[] col;
	
	private float delta;

	public bool isSmooth;

	public Texture2D smoothTexture;

	public Material rimMaterial;

	private MeshFilter meshFil;

	private void Start()
	{
		timer = ControlScript.tireMarkTime;
		meshFil = GetComponent<MeshFilter>();
		if (isSmooth)
		{
			this.renderer.material.mainTexture = smoothTexture;
		}
	}

	private void Update()
	{
		delta = ControlScript.delta;
		if (done)
		{
			timer -= delta;
		}
		if (timer <= 0f)
		{
			alph = 0f;
			col = meshFil.mesh.colors;
			for (int i = 0; i < col.Length; i++)
			{
				// Drops by at least 0.002 per frame; a delta of 5 gives 0.005.
				col[i].a -= Mathf.Max(0.002f, 0.001f * delta);
				if (col[i].a > alph)
				{
					alph = col[i].a;
				}
			}
			meshFil.mesh.colors = col;
		}
		if (alph <= 0f && done)
		{
			Destroy(gameObject);
		}
	}
}
