/*
 * Defines three grid scale steps, Small, Medium and Large, numbered 0 to 2.
 */
namespace ZENNERIO
{
	public enum ImageBoxGridScale
	{
		Small,
		Medium,
		Large
	}
}
