using UnityEngine;

namespace Tiled2Unity
{
	// Tiled2Unity can export animated tiles when the animations go frame by frame in order at a constant rate
	// This class makes use of the extra information exported to perform the animation
	public class TileAnimator : MonoBehaviour
	{
		public float StartTime = -1.0f;
		public float Duration = -1.0f;
		public float TotalAnimationTime = -1.0f;

		private float timer = 0.0f;
		private MeshRenderer meshRenderer;

		void Awake()
		{
			this.meshRenderer = GetComponent<MeshRenderer>();
		}
	
		void Start()
		{
			this.timer = 0.0f;
		}
	
		void Update()
		{
			this.timer += Time.deltaTime;

			// TotalAnimationTime must be positive. With the default -1, this loop never exits.
			while (this.timer > this.TotalAnimationTime)
			{
				this.timer -= this.TotalAnimationTime;
			}

			// Visible only within [StartTime, StartTime + Duration) of each cycle. Start 0.2,
			// Duration 0.1, Total 0.4 shows the tile from 0.2 to 0.3.
			this.meshRenderer.enabled = (this.timer >= this.StartTime) &&
										(this.timer < (this.StartTime + this.Duration));
		}
	}
}
