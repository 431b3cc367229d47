/*
 * Defines three grid display modes, None, Client and Image, numbered 0 to 2.
 */
namespace ZENNERIO
{
	public enum ImageBoxGridDisplayMode
	{
		None,
		Client,
		Image
	}
}
