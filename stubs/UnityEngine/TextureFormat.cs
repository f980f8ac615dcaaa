// Stand-in for UnityEngine.TextureFormat and the Texture2D members BillListener's screenshot calls.
namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public partial class Texture2D
	{
		public TextureFormat format;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public void Compress(bool highQuality) { }
	}
}
