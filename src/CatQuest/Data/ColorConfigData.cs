/*
 * A color settings asset, created from the CatQuest asset menu, that holds one flat Color and one
 * TextMeshPro color gradient per damage element. Other code reads the values through the two
 * nested groups.
 */
using UnityEngine;
using TMPro;

namespace CatQuest.Data
{
	[CreateAssetMenu(menuName = "CatQuest/Data/Config/Color", fileName = "Assets/CQ2/Data/Config/NewColorConfig")]
	[System.Serializable]
	public class ColorConfigData : ScriptableObject
	{
		public DamageElementColors damageElementColors;
		/// <summary>
		/// These are the text gradients. They match damageElementColors, with one extra green entry
		/// that has no flat-color counterpart.
		/// </summary>
		public ElementColorGradients elementColorGradients;

		/// <summary>
		/// The nested types are marked Serializable so Unity shows them inline in the inspector and
		/// saves them inside this asset.
		/// </summary>
		[System.Serializable]
		public class DamageElementColors
		{
			public Color physical;
			public Color fire;
			public Color ice;
			public Color lightning;
			public Color arcane;
			public Color royal;
		}

		[System.Serializable]
		public class ElementColorGradients
		{
			public TMP_ColorGradient physical;
			public TMP_ColorGradient fire;
			public TMP_ColorGradient ice;
			public TMP_ColorGradient lightning;
			public TMP_ColorGradient arcane;
			public TMP_ColorGradient royal;
			public TMP_ColorGradient green;
		}
	}
}
