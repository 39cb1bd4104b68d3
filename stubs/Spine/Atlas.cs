// Stand-in for the Spine runtime's AtlasPage: one texture page of an atlas, as a TextureLoader
// receives it.
namespace Spine {
	public class AtlasPage {
		public string name;
		public object rendererObject;
	}
}
