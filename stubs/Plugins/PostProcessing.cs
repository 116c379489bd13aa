// Stand-in for Unity's Post-Processing Stack v1: the profile's bloom, chromatic aberration and colour grading as plain values.
namespace UnityEngine.PostProcessing {
	/// <summary>
	/// Only holds the values; nothing is drawn here, while Unity's behaviour applies the profile to
	/// its camera's image.
	/// </summary>
	public class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile = new PostProcessingProfile(); }
	public class PostProcessingProfile : ScriptableObject {
		public BloomModel bloom = new BloomModel();
		public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
		public ColorGradingModel colorGrading = new ColorGradingModel();
	}
	public abstract class PostProcessingModel { }
	public class BloomModel : PostProcessingModel {
		public struct BloomSettings { public float intensity, threshold, radius; }
		public struct Settings { public BloomSettings bloom; }
		public Settings settings;
	}
	public class ChromaticAberrationModel : PostProcessingModel {
		public struct Settings { public float intensity; }
		public Settings settings;
	}
	public class ColorGradingModel : PostProcessingModel {
		public struct BasicSettings { public float saturation; }
		public struct Settings { public BasicSettings basic; }
		public Settings settings = new Settings { basic = new BasicSettings { saturation = 1f } };
	}
}
