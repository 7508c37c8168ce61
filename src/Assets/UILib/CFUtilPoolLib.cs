// The namespace CFUtilPoolLib, which UIRichText imports: none of its identifiers comes from it, so it holds no types here.
namespace CFUtilPoolLib
{
}
