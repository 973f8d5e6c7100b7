// Stand-in: the namespace velmeMex, named in using lines of src/ and declared nowhere in it; nothing is used from it.
namespace velmeMex
{
}
