/*
 * Each frame, this steps the material's main texture through a grid of equal cells, choosing the
 * cell from elapsed time multiplied by fps and wrapping after totalCell.
 */
using UnityEngine;

public class Tv_Anim : MonoBehaviour {
	public int colCount =2;
	public int rowCount =2;
	
	private int rowNumber =0; //Zero Indexed
	private int colNumber =0; //Zero Indexed

	public int totalCell = 4;
	public int fps = 1;
	Vector2 offset;
	private void Start() {
	}
	
	void Update() {
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCell, fps);
	}
	
	void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCell, int fps) {
		int index = (int)(Time.time * fps);
		index = index % totalCell;
		Vector2 size = new Vector2(1.0f / colCount, 1.0f/rowCount);
		int u = index % colCount;
		int v = index / colCount;
		// Rows count down from the top: with 2 rows, v=0 gives y offset 0.5 and v=1 gives 0.
		offset = new Vector2((u+colNumber) * size.x, 1.0f - size.y - (v+rowNumber) * size.y);

		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
