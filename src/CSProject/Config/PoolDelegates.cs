// Parameterless callbacks of MonoBehaviourPool (pool events) and MonoHelper (MonoBehaviour messages).
public delegate void CallBackObjPool();

public delegate void voidDelegate();
