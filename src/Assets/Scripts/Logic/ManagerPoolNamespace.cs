// The namespace PoolManager imports (using ManagerPool.LifeCycle); it declares no types of its own.
namespace ManagerPool.LifeCycle
{
}
