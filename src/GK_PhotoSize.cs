/// <summary>
/// Two photo sizes: small at zero, normal at one.
/// </summary>
public enum GK_PhotoSize
{
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
