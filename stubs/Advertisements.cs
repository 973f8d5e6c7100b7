// Stand-in: the namespace UnityEngine.Advertisements (Unity Ads), named in using lines of src/; nothing is used from it.
namespace UnityEngine.Advertisements
{
}
