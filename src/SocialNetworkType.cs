/// <summary>
/// Social networks the code can name: Facebook and Twitter.
/// </summary>
public enum SocialNetworkType
{
    FACEBOOK,
    TWITTER
}
