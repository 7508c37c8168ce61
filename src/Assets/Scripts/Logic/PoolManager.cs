/*
 * Singleton that drives pool upkeep. OnUpdate forwards to the template and effect managers'
 * PoolUpdate, while clearing reaches only FxManager.
 */
using ManagerPool.LifeCycle;
using LuaInterface;

//对象池管理器
public class PoolManager : Singleton<PoolManager>
{
    public static PoolManager instance
    {
        get
        {
            return Singleton<PoolManager>.Instance;
        }
    }

    public static new PoolManager GetInstance()
    {
        return Singleton<PoolManager>.GetInstance();
    }
    
    [DoNotToLua]
    public void OnUpdate()
    {
        TemplateFactoryManager.GetInstance().PoolUpdate();
        FxManager.GetInstance().PoolUpdate();
    }

    /// <summary>
    /// Clears with clearHighWeightResource set to true, passed on to FxManager.
    /// </summary>
    void Destroy()
    {
        ClearAllCache(true);
    }

    public void ClearAllCache(bool clearHighWeightResource = false)
    {
        //释放Effect
        FxManager.GetInstance().ClearAllCache(clearHighWeightResource);
    }
}
