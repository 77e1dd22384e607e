/*
 * Swaps sprites on a set of renderers to match the current environment. Grassland and Desert each
 * pick their own array, and any other environment uses the dungeon array. Sprites are matched to
 * renderers by index, so every array needs at least as many entries as there are renderers.
 */
using CQ2;
using UnityEngine;

public class SkinnedVFX : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer[] spriteRenderers;

	[SerializeField]
	private Sprite[] grasslandSprites;
	[SerializeField]
	private Sprite[] desertSprites;
	[SerializeField]
	private Sprite[] dungeonSprites;

	public void UpdateSkin()
	{
		Sprite[] sprites = null;
		
		if (Contexts.sharedInstance.gameState.environment.value == Environment.Grassland)
		{
			sprites = grasslandSprites;
		}
		else if (Contexts.sharedInstance.gameState.environment.value == Environment.Desert)
		{
			sprites = desertSprites;
		}
		else{
			sprites = dungeonSprites;
		}

		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].sprite = sprites[i];
		}
	}
}
