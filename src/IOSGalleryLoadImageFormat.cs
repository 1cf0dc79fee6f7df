/// <summary>
/// Two image formats: PNG at zero is the default, JPEG is one.
/// </summary>
public enum IOSGalleryLoadImageFormat
{
	PNG,
	JPEG
}
