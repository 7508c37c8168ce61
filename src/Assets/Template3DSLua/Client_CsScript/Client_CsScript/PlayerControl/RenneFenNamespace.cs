// The namespace EntityInfo imports (using RenneFen); it declares no types of its own.
namespace RenneFen
{
}
