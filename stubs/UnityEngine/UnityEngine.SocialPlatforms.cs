// Stand-in for Unity's UnityEngine.SocialPlatforms: the menu only names it in a using, so it is empty.
namespace UnityEngine.SocialPlatforms
{
}
