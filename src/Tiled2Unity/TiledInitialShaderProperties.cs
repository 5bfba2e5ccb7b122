using UnityEngine;

namespace Tiled2Unity
{
	// This property is used to dictate certain initial shader properties
	// We're start with just opacity
	public class TiledInitialShaderProperties : MonoBehaviour
	{
		[Range(0.0f, 1.0f)]
		public float InitialOpacity = 1.0f;

		void Awake()
		{
			MeshRenderer renderer = this.gameObject.GetComponent<MeshRenderer>();

			// Skipped when fully opaque or when the shader has no _Color. Reading
			// renderer.material gives this renderer its own material copy.
			bool needsInit = (this.InitialOpacity != 1.0f) && renderer.material.HasProperty("_Color");

			if (needsInit)
			{
				// A white tint leaves texture colours unchanged and sets only alpha.
				Color color = new Color(1, 1, 1, this.InitialOpacity);
				renderer.material.SetColor("_Color", color);
			}
		}
	}
}
