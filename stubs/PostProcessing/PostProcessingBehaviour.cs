// Stand-in for Unity's post-processing stack (UnityEngine.PostProcessing): the camera component
// and its profile. Nothing is rendered, so the profile holds the colour grading settings the
// code sets.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;

        // The profile asset of the scene is absent; a blank one stands in for it.
        void Awake()
        {
            if (profile == null)
                profile = new PostProcessingProfile();
        }
    }

    public class PostProcessingProfile : Object
    {
        public ColorGradingModel colorGrading = new ColorGradingModel();
    }
}
