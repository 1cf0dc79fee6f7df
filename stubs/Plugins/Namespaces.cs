// Stand-in for two third-party namespaces that `using` lines name; the scripts use nothing in them.
namespace TexturePacker_JsonArray
{
}

namespace UnityEngine.SocialPlatforms
{
}
