/// <summary>
/// A Facebook user, as ICustomFacebook hands them on; the sign-in service behind it is not rebuilt.
/// </summary>
public class FbUser
{
}
